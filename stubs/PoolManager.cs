// Stand-in for Path-o-logical Games' PoolManager (PathologicalGames): a SpawnPool registers in PoolManager.Pools
// under its poolName (default: its object's name without "Pool") when it wakes; Spawn reuses a despawned copy of the
// prefab or makes one with Object.Instantiate, places it under the pool and activates it; Despawn deactivates it
// after the given seconds and keeps it for reuse.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		readonly Dictionary<Transform, GameObject> prefabOf = new Dictionary<Transform, GameObject>();
		readonly List<Transform> despawned = new List<Transform>();

		void Awake()
		{
			if (poolName == "") poolName = gameObject.name.Replace("Pool", "").Trim();
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool pool;
			if (PoolManager.Pools.TryGetValue(poolName, out pool) && pool == this) PoolManager.Pools.Remove(poolName);
		}

		public T Spawn<T>(T prefab, Vector3 pos, Quaternion rot) where T : Component
		{
			Transform inst = null;
			foreach (Transform t in despawned)
				if (t != null && prefabOf[t] == prefab.gameObject) { inst = t; break; }
			if (inst != null)
				despawned.Remove(inst);
			else
			{
				inst = Object.Instantiate(prefab.gameObject, pos, rot).transform;
				prefabOf[inst] = prefab.gameObject;
			}
			inst.parent = transform;
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			return inst.GetComponent<T>();
		}

		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnAfter(instance, seconds));
		}

		IEnumerator DespawnAfter(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (instance != null && prefabOf.ContainsKey(instance) && !despawned.Contains(instance))
			{
				instance.gameObject.SetActive(false);
				despawned.Add(instance);
			}
		}
	}
}

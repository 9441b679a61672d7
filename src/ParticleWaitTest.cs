/*
 * Spawns a particle prefab from a named pool at the prefab's own pose, over and over, mixing a
 * spawn that is waited on until it stops, a timed despawn and a spawn left in the pool's hands.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleWaitTest : MonoBehaviour
{
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;

	IEnumerator Start()
	{
		var particlesPool = PoolManager.Pools[particlesPoolName];
		var prefab = particleSystemPrefab;
		var prefabPos = particleSystemPrefab.transform.position;
		var prefabRot = particleSystemPrefab.transform.rotation;

		while (true)
		{
			yield return new WaitForSeconds(spawnInterval);

			var emitter = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// Checks every 3 seconds whether the emitter or any child is still playing.
			while(emitter.IsAlive(withChildren:true))
				yield return new WaitForSeconds(3f);

			var inst = particlesPool.Spawn(prefab, prefabPos, prefabRot);
			// Hands this instance back to the pool 2 seconds from now.
			particlesPool.Despawn(inst.transform, 2f);
			yield return new WaitForSeconds(2f);
			particlesPool.Spawn(prefab, prefabPos, prefabRot);
		}
	}
}

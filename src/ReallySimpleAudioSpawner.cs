/*
 * Spawns the AudioSource prefab from the SpawnPool on this object, at its position, every
 * spawnInterval seconds, each time with a random pitch from 0.7 to 1.4.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public AudioSource prefab;
	public float spawnInterval = 2f;

	SpawnPool pool;

	void Start()
	{
		pool = GetComponent<SpawnPool>();

		StartCoroutine(Spawner());
	}

	IEnumerator Spawner()
	{
		while (true)
		{
			var audioInstance = pool.Spawn(prefab, this.transform.position, this.transform.rotation);
			audioInstance.pitch = UnityEngine.Random.Range(0.7f, 1.4f);

			yield return new WaitForSeconds(spawnInterval);
		}
	}
}

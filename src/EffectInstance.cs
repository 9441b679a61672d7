/*
 * Spawns effects in an endless loop. Start caches each template's placement, then the coroutine
 * clones a random template with a sound every effectsPlayCount seconds.
 */
using System.Collections;
using UnityEngine;

public class EffectInstance : MonoBehaviour
{
	public static EffectInstance obj;

	public GameObject[] Effects = new GameObject[4];

	private Vector3[] posi = new Vector3[4];

	private Quaternion[] rot = new Quaternion[4];

	private int Num = 50;

	public float effectsPlayCount = 0.3f;

	private void Awake()
	{
		obj = this;
	}

	private void Start()
	{
		for (int i = 0; i < Effects.Length; i++)
		{
			posi[i] = Effects[i].transform.position;
			rot[i] = Effects[i].transform.rotation;
		}
		// Overrides the inspector value, so a spawn comes every 2 seconds.
		effectsPlayCount = 2f;
		StartCoroutine(CreateAndBlastEff());
	}

	private IEnumerator CreateAndBlastEff()
	{
		while (true)
		{
			// Integer Random.Range excludes its maximum, so posRand runs from 0 to 3 and Effects
			// needs four entries; x likewise runs from -10 to 9.
			int posRand = Random.Range(0, 4);
			RPlayer.obj.PlaySource4Clip(3, 1000);
			Vector3 pos = new Vector3(Random.Range(-10, 10), posi[posRand].y, posi[posRand].z);
			GameObject effect = Object.Instantiate(Effects[posRand], pos, Quaternion.identity) as GameObject;
			effect.SetActive(true);
			yield return new WaitForSeconds(effectsPlayCount);
		}
	}
}

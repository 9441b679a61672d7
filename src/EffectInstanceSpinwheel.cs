/*
 * Each time the object is enabled, spawns a burst of four effect clones half a second apart at
 * their templates' cached positions.
 */
using System.Collections;
using UnityEngine;

public class EffectInstanceSpinwheel : MonoBehaviour
{
	public GameObject[] Effects = new GameObject[4];

	private Vector3[] posi = new Vector3[4];

	private Quaternion[] rot = new Quaternion[4];

	private int Num = 4;

	private void Start()
	{
	}

	private void OnEnable()
	{
		print("haiiiiiiiiiiiiii");
		// Resetting the count lets every enable replay the full burst.
		Num = 4;
		for (int i = 0; i < Effects.Length; i++)
		{
			posi[i] = Effects[i].transform.position;
			rot[i] = Effects[i].transform.rotation;
		}
		StartCoroutine(CreateAndBlastEff());
	}

	private IEnumerator CreateAndBlastEff()
	{
		while (Num > 0)
		{
			// The exclusive upper bound means only templates 0 to 2 are ever picked.
			int index = Random.Range(0, 3);
			GameObject effect = Object.Instantiate(Effects[index], posi[index], Quaternion.identity) as GameObject;
			effect.SetActive(true);
			Num--;
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void Update()
	{
	}
}

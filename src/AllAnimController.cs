using UnityEngine;

/// <summary>
/// Level-selection characters: one of Chars is out at a time, and rand tells which, so its
/// controller plays that character's sounds.
/// </summary>
public class AllAnimController : MonoBehaviour
{
	public static AllAnimController obj;
	public GameObject[] Chars;
	/// <summary>
	/// Spots the cake character walks to.
	/// </summary>
	public GameObject[] CakeChar_posi;
	public int rand;
	Vector3[] startPos;

	void Awake ()
	{
		obj = this;
		startPos = new Vector3[Chars.Length];
		for (int i = 0; i < Chars.Length; i++)
			startPos [i] = Chars [i].transform.localPosition;
		CreateNewChar (-1);
	}

	/// <summary>
	/// Brings out character number, or a random one when number is below 0, at its start spot.
	/// </summary>
	public void CreateNewChar (int number)
	{
		if (Chars.Length == 0)
			return;
		rand = number < 0 ? Random.Range (0, Chars.Length) : number;
		for (int i = 0; i < Chars.Length; i++) {
			iTween.Stop (Chars [i]);
			Chars [i].SetActive (false);
			Chars [i].transform.localPosition = startPos [i];
		}
		Chars [rand].SetActive (true);
	}
}

using UnityEngine;
using System.Globalization;

/// <summary>
/// Reads the spin wheel's result. The wheel has 8 parts of 45 degrees; part i spans z angles 45*i to
/// 45*(i+1), and its multiplier is line i+1 of Resources/wheel.txt.
/// </summary>
public class Calc : MonoBehaviour
{
	public static Calc obj;
	public float[] multipliers;
	/// <summary>
	/// The wheel that Spinit turns; this object's own transform when left empty.
	/// </summary>
	public Transform wheel;

	void Awake ()
	{
		obj = this;
		if (!wheel)
			wheel = transform;
		TextAsset data = (TextAsset)Resources.Load ("wheel");
		string[] lines = data.text.Split (new char[] { '\n', '\r', ',' }, System.StringSplitOptions.RemoveEmptyEntries);
		multipliers = new float[lines.Length];
		for (int i = 0; i < lines.Length; i++)
			multipliers [i] = float.Parse (lines [i].Trim (), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The multiplier of the part under the pointer, from the wheel's z angle.
	/// </summary>
	public float getvalues ()
	{
		int part = (int)(wheel.eulerAngles.z / (360f / multipliers.Length)) % multipliers.Length;
		return multipliers [part];
	}
}

// Stand-in for PlayerPrefsX (the Unify community script that keeps arrays in PlayerPrefs): each array is kept as
// one JSON string under its key.
using System.Text.Json;
using UnityEngine;

public class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(intArray));
		return true;
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return JsonSerializer.Deserialize<int[]>(PlayerPrefs.GetString(key));
		int[] intArray = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++)
			intArray[i] = defaultValue;
		return intArray;
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray));
		return true;
	}
}

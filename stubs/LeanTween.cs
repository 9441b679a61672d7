// Stand-in for LeanTween (Dented Pixel's tween library): move glides an object's position to a point in a time,
// linearly, through the iTween stand-in's component (without replacing the object's iTween moves).
using UnityEngine;

public class LeanTween : MonoBehaviour
{
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		iTween.Launch(gameObject, iTween.Hash("position", to, "time", time, "easetype", iTween.EaseType.linear), "lean", "to");
		return new LTDescr();
	}
}

// Stand-in for LeanTween's tween description, which move returns; nothing is read from it.
public class LTDescr
{
}

using UnityEngine;

/// <summary>
/// Level-failed character; QuitBoard activates it, and it drops in from above.
/// </summary>
public class LFAnim : MonoBehaviour
{
	public static LFAnim obj;

	void Awake ()
	{
		obj = this;
	}

	void OnEnable ()
	{
		iTween.MoveFrom (gameObject, iTween.Hash ("y", 10, "time", 0.5f, "islocal", true, "easetype", "easeOutBack"));
	}
}

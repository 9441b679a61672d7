using UnityEngine;

/// <summary>
/// Achievement-unlocked popup; PopUpNavigator activates it and back closes it.
/// </summary>
public class Ach_unlock : PageAnimationBase
{
	void Awake ()
	{
		Initialzepage ();
		gameObject.SetActive (false);
	}

	void OnEnable ()
	{
		Open (true, false);
	}

	public override void backClose ()
	{
		Close (true);
	}
}

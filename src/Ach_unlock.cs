using UnityEngine;

/// <summary>
/// Achievement-unlocked popup; PopUpNavigator activates it and back closes it. DemandLock and
/// DemandUnlock are popups of the same kind.
/// </summary>
public class Ach_unlock : PageAnimationBase
{
	protected virtual void Awake ()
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

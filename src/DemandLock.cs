using UnityEngine;

/// <summary>
/// Popup telling that on-demand levels open after level 15. It opens when activated; back closes it.
/// </summary>
public class DemandLock : PageAnimationBase
{
	public static DemandLock Instance;

	void Awake ()
	{
		Instance = this;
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

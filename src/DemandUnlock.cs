using UnityEngine;

/// <summary>
/// Popup telling that on-demand levels are open. It opens when activated; back closes it.
/// </summary>
public class DemandUnlock : PageAnimationBase
{
	public static DemandUnlock Instance;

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

using UnityEngine;

/// <summary>
/// The daily challenge page; it opens when activated, and back closes it.
/// </summary>
public class DailyChallenge : PageAnimationBase
{
	public static DailyChallenge obj;
	public static bool isShowing;

	void Awake ()
	{
		obj = this;
		Initialzepage ();
	}

	void OnEnable ()
	{
		Open (true, false);
		isShowing = true;
	}

	public void checkBackButton ()
	{
		Close (true);
		isShowing = false;
	}

	public override void backClose ()
	{
		checkBackButton ();
	}
}

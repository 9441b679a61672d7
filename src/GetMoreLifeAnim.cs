using UnityEngine;

/// <summary>
/// The lives page. Buttonlives opens it; its close button (Closeit), back, or a refill closes it.
/// </summary>
public class GetMoreLifeAnim : PageAnimationBase
{
	public static GetMoreLifeAnim obj;
	public static bool isShowing;

	void Awake ()
	{
		obj = this;
		isShowing = false;
		Initialzepage ();
		gameObject.SetActive (false);
	}

	public void ShowLifePage ()
	{
		gameObject.SetActive (true);
		Open (true, false);
		isShowing = true;
	}

	/// <summary>
	/// Pass false when the store follows at once, so the header and backdrop stay.
	/// </summary>
	public void HideLifePage (bool shouldShowAll)
	{
		Close (shouldShowAll);
		isShowing = false;
		if (shouldShowAll && TargetBoard.obj)
			TargetBoard.obj.HideBlackImage ();
	}

	public void checkBackButton ()
	{
		HideLifePage (true);
	}

	public override void backClose ()
	{
		HideLifePage (true);
	}
}

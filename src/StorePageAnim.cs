using UnityEngine;

/// <summary>
/// The coin store page. It opens when its object is activated; back closes it the way its close
/// button does.
/// </summary>
public class StorePageAnim : PageAnimationBase
{
	public static StorePageAnim obj;

	void Awake ()
	{
		obj = this;
		Initialzepage ();
		gameObject.SetActive (false);
	}

	void OnEnable ()
	{
		Open (true, false);
	}

	/// <summary>
	/// Punches the buy buttons once they are in, to point the player at them.
	/// </summary>
	public void ShowButtonAnim ()
	{
		for (int i = 0; i < btns.Length; i++)
			iTween.PunchScale (btns [i], iTween.Hash ("x", 0.15, "y", -0.1, "time", 0.5, "delay", 1f + 0.1f * i, "islocal", true));
	}

	public override void backClose ()
	{
		onMouseDownFun.LS_PUR_CLOSE ();
	}
}

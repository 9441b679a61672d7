/*
 * Skip-level popup that opens whenever it is enabled. backClose closes it and asks PopUpNavigator
 * to show the level-fail screen.
 */
using UnityEngine;

public class Skiplevelpage : PageAnimationBase
{
	public static Skiplevelpage obj;
	
	void Awake ()
	{
		obj = this;
		Initialzepage();
		gameObject.SetActive (false);
	}
	
	void OnEnable ()
	{
		Open ( true, false );
	}

	public override void backClose()
	{
		Close ( true );
		// Unlike the other pages, this does not check PopUpNavigator.obj, so that object must
		// exist.
		PopUpNavigator.obj.ShowLevelFail();
	}
}

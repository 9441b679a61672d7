using UnityEngine;

/// <summary>
/// Out-of-time popup with the same flow as the out-of-moves page. It opens with the coin total when
/// enabled, and backClose closes it and then triggers OkClicked(0) 0.5s later.
/// </summary>
public class Outoftimepage : PageAnimationBase
{
	public TextMesh coinsTxt;
	public static Outoftimepage obj;
	void Awake ()
	{
		obj = this;
		Initialzepage();
		gameObject.SetActive (false);
	}

	void OnEnable ()
	{
		Open ( true, false );
		if(coinsTxt)
		{
			coinsTxt.text = StoreManager.SHOWCOINS().ToString();
		}
	}
	
	public override void backClose()
	{
		Close ( true );
		Showlevelfail();
	}

	public void Showlevelfail()
	{
		// The 0.5s wait outlasts Close's 0.3s slide-out, so the page is gone when OkClicked(0)
		// runs.
		Invoke("Shownow",0.5f);
	}
	
	void Shownow()
	{
		onMouseDownFun.EndCLick = true;
		if(PopUpNavigator.obj)
		{
			PopUpNavigator.obj.OkClicked(0);
		}
	}

}

using UnityEngine;

public class Buttonlives : MonoBehaviour {


	public static Buttonlives obj;
	public GameObject getmorelivesobj; 

	// Use this for initialization
	void Awake () {

		obj = this;

		// GetMoreLifeAnim.obj must already be set before this Awake runs, or reading gameObject
		// throws.
		getmorelivesobj =  GetMoreLifeAnim.obj.gameObject;
	
		if(getmorelivesobj){ 
			getmorelivesobj.SetActive(false); 
		}
	}
	
	void OnMouseDown()
	{
		// While the subscribe popup is open, a press does nothing.
		if(gameConfigs.IsSubscribePopupOpened)
		{
			return;
		}

		if(!gameConfigs.ismoreGamesShowing && !WinningConditions.Maxlevelplayed){
			RPlayer.obj.PlayClip (0, 1000);

			FBMessageButton fmsgBtn = GameObject.FindObjectOfType<FBMessageButton>();
			
			if(fmsgBtn ){
				fmsgBtn.GotMessages();
			}
		}
	}
	void OnMouseUp()
	{
		// The lives page opens only where a press is taken, as on the other header buttons.
		if(gameConfigs.IsSubscribePopupOpened || gameConfigs.ismoreGamesShowing || WinningConditions.Maxlevelplayed)
			return;
		Invoke("ShowLifepage",0.2f);
	}
	public void ShowLifepage()
	{
		getmorelivesobj.SetActive(true);
		GetMoreLifeAnim.obj.ShowLifePage ();
		TargetBoard.obj.HideChallengeMode ();
		TargetBoard.obj.ShowBlackImage ();
		LController.isEnabled=false;
		GetMoreLifeAnim.isShowing = true;
	}

}

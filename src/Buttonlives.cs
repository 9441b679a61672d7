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
		// While the subscribe popup is open, a press does nothing, though OnMouseUp still opens
		// the lives page.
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
		// The 0.2 second delay also applies when OnMouseDown returned early.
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

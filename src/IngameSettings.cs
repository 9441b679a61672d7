/*
 * Runs the in-game settings pop-up. Awake stores the static obj, initializes the page and
 * deactivates it, so OnEnable calls Open each time the page is shown again. ShowSettingPage with a
 * tween toggles between shown and hidden, swaps the settings button sprite, and pauses or resumes
 * play through PopUpNavigator.obj.OnExit and GameManager.gamePaused. Without a tween it only
 * matches visibility to OnExit.
 */
using UnityEngine;

public class IngameSettings : PageAnimationBase
{

	public static IngameSettings obj;
	public GameObject[] objList;
	public SpriteRenderer settingsBtn;
	public Sprite[] settingsImgs;
	// Use this for initialization

	void Awake()
	{
		obj = this;
		Initialzepage ();
		this.gameObject.SetActive (false);
	}

	public void HideSettingPage()
	{
		AfterAnim ();
		Close (true);
	}

	/// <summary>
	/// Clears the dim overlay when a TargetBoard exists, re-enables LController input and restores
	/// the closed-state button sprite.
	/// </summary>
	void AfterAnim()
	{
		if(TargetBoard.obj)
			TargetBoard.obj.HideBlackImage();

		LController.isEnabled = true;
		settingsBtn.sprite = settingsImgs [0];
	}

	public void ShowSettingPage(bool needTween)
	{
		if (needTween) {
			if(!this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(true);
				AnimationToShow(true);
				LController.isEnabled = false;
				settingsBtn.sprite =  settingsImgs[1];

				// OnExit is set first because gamePaused is copied from it.
				PopUpNavigator.obj.OnExit = true;
				GameManager.gamePaused = PopUpNavigator.obj.OnExit;
			}
			else
			{
				HideSettingPage();
				AnimationToShow(false);
				settingsBtn.sprite =  settingsImgs[0];

				PopUpNavigator.obj.OnExit = false;
				GameManager.gamePaused = PopUpNavigator.obj.OnExit;
			}
		} else {
			// Visibility is the inverse of OnExit, and button scales snap to 1 or 0 after any
			// running tweens are stopped.
			if (!PopUpNavigator.obj.OnExit) {			
				this.gameObject.SetActive (true);
				ResetButtonsScale (1);
			} else {
				this.gameObject.SetActive (false);
				ResetButtonsScale (0);
			}

		}

	}

	void ResetButtonsScale(int val)
	{
		for (int i = 0; i < objList.Length; i++) {
			iTween.Stop(objList[i]);
			if (val == 1)
				objList [i].transform.localScale = Vector3.one;
			else
				objList [i].transform.localScale = Vector3.zero;
		}
	}

	void OnEnable()
	{
		Open (false);		
	}
	
	/// <summary>
	/// Reads objList[0] directly, so objList needs at least one entry. When showing, the first
	/// button grows linearly in 0.15 s and the others ease out over 0.3 s, then get a punch after
	/// 0.3 s; hiding mirrors this in 0.2 s.
	/// </summary>
	void AnimationToShow(bool status)
	{
		if(status)
		{
			for(int i=0;i < objList.Length;i++)
			{
				iTween.Stop(objList[i]);
				objList[i].transform.localScale = Vector3.zero;
			}
			
			iTween.ScaleTo(objList[0], iTween.Hash("scale", Vector3.one, "time", .15, "delay", 0, "easetype",iTween.EaseType.linear , "isLocal", true));
			for(int i=1;i < objList.Length;i++)
			{
				iTween.ScaleTo(objList[i], iTween.Hash("scale", Vector3.one, "time", .3, "delay", 0, "easetype", "easeoutback", "isLocal", true));
				iTween.PunchScale(objList[i],iTween.Hash("x",0.15,"y",-0.1,"time",0.3,"delay",0.3,"islocal",true,"easetype","easeoutback"));
			}
		}
		else
		{
			for(int i=0;i < objList.Length;i++)
			{
				iTween.Stop(objList[i]);
				objList[i].transform.localScale = Vector3.one;
			}
			
			iTween.ScaleTo(objList[0], iTween.Hash("scale", Vector3.zero, "time", .2, "delay", 0, "easetype", iTween.EaseType.linear, "isLocal", true));
			for(int i=1;i < objList.Length;i++)
			{
				iTween.ScaleTo(objList[i], iTween.Hash("scale", Vector3.zero, "time", .2, "delay", 0, "easetype", "easeInback", "isLocal", true));
				iTween.PunchScale(objList[i],iTween.Hash("x",0.15,"y",-0.1,"time",0.2,"delay",0.3,"islocal",true,"easetype","easeInback"));
			}
		}
	}

	/// <summary>
	/// The back action opens the in-game exit buttons through onMouseDownFun.obj instead of closing
	/// this page.
	/// </summary>
	public override void backClose ()
	{
		Debug.Log("escape here in"+obj.name);
		onMouseDownFun.obj.openIngameExitButtons (true);
	}
}

/*
 * Drives the settings panel and its sub-pages: the About page, the More games page and the help
 * camera. Awake publishes the instance and then deactivates the panel. ShowSettingPage toggles it:
 * activating it fires OnEnable, which scales the buttons in, and a second call closes it. The
 * About and More games pages dim the board through TargetBoard's BlackImage, turn off LController
 * input and slide the panel in with iTween. Their hide methods slide it back out and deactivate it
 * after 0.5 s. The static isShowing records whether any of these views is up, and settingsBtn
 * shows sprite 1 while the panel is open and sprite 0 while it is closed.
 */
using UnityEngine;

public class SettingPageAnim : PageAnimationBase {

	public GameObject FreeCoinsImg;
	public GameObject AboutPage;
	public GameObject SettingPage;
	public GameObject MoreGamePage;
	public GameObject MgCamera;
	public GameObject HelpCam;
	public GameObject SettingCollider;
	public static bool isShowing;
	public static SettingPageAnim obj=null;
	public GameObject[] objList;
	public SpriteRenderer settingsBtn;
	public Sprite[] settingsImgs;
	/// <summary>
	/// Deactivating the panel here makes the first ShowSettingPage call find activeSelf false and
	/// take its opening branch.
	/// </summary>
	void Awake()
	{
		obj=this;
		isShowing=false;
		Initialzepage();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Only HelpCam is null-checked, so the other four references must be assigned.
	/// </summary>
	void HideAll()
	{
		AboutPage.SetActive(false);
		SettingPage.SetActive(false);
		MoreGamePage.SetActive(false);
		MgCamera.SetActive(false);
		if(HelpCam)
			HelpCam.SetActive(false);
	}
	void Start()
	{
		
		if(TargetBoard.obj)
		{
			TargetBoard.obj.setSounds();
			TargetBoard.obj.SetHintAndNotification();
		}

		// A stored 0, or a missing key, shows the free-coins image; any other value hides it.
		if(PlayerPrefs.GetInt("FBLoginForFirstTime",0)==0)
		{
			FreeCoinsImg.SetActive(true);
		}else{
			FreeCoinsImg.SetActive(false);
		}

		// When the Facebook SDK reports a logged-in user, the LoginText label, if one is found in
		// the scene, is changed to read Disconnect.
		if(Facebook.Unity.FB.IsLoggedIn)
		if(GameObject.Find("LoginText"))
		GameObject.Find("LoginText").GetComponent<TextMesh>().text="Disconnect";
	}
	/// <summary>
	/// AfterAnim runs at once rather than when the tweens finish, so input returns while the
	/// buttons are still shrinking.
	/// </summary>
	public void HideSettingPage()
	{
		AnimationToShow(false);
		AfterAnim();
		Close(true);
	}



	void AfterAnim()
	{
		if(TargetBoard.obj)
			TargetBoard.obj.HideBlackImage();
		LController.isEnabled=true;
		isShowing=false;
		settingsBtn.sprite=settingsImgs[0];
	}

	public void ShowAboutPage()
	{
		LController.isEnabled=false;

		// The overlay is moved to a fixed local position and faded to full opacity; the More games
		// page fades it only to 0.7.
		TargetBoard.obj.BlackImage.SetActive(true);
		TargetBoard.obj.BlackImage.transform.localPosition=new Vector3(0.12f,-0.269f,-8.997f);
		// performing the coloring operation/
		iTween.FadeTo(TargetBoard.obj.BlackImage, iTween.Hash("alpha",1f, "time", 1f, "delay", 0));

		HideAll();
		AboutPage.SetActive(true);
		// About_Btn closes the settings first; the about page lives in this panel, so it must stay on.
		CancelInvoke("DisableIt");
		
		// The panel slides to x 0, adjusted for the screen by UIResolutionSet.newPosX, while the
		// hide methods send it to 5.93.
		iTween.MoveTo(gameObject, iTween.Hash("x",UIResolutionSet.newPosX(0f),"y",1,"time",0.5f));
		isShowing=true;
	}
	public void HideAboutPage()
	{
		TargetBoard.obj.HideBlackImage();
		LController.isEnabled=true;
		HideAll();
		iTween.MoveTo(gameObject, iTween.Hash("x",UIResolutionSet.newPosX(5.93f),"y",1,"time",0.5f));
		// Off once it has slid out, so the next Setting_Btn opens it.
		Invoke("DisableIt",0.5f);
		isShowing=false;
	}

	public void ShowMgPage()
	{
		LController.isEnabled=false;

		TargetBoard.obj.BlackImage.SetActive(true);
		TargetBoard.obj.BlackImage.transform.localPosition=new Vector3(0.12f,-0.269f,-8.997f);
		// performing the coloring operation/
		iTween.FadeTo(TargetBoard.obj.BlackImage, iTween.Hash("alpha",0.7f, "time", 1f, "delay", 0));

		HideAll();
		// The page and its camera switch on after 0.5 s, when the 0.5 s slide-in ends.
		Invoke("showmg",0.5f);
		iTween.MoveTo(gameObject, iTween.Hash("x",UIResolutionSet.newPosX(0f),"y",1,"time",0.5f));
		isShowing=true;
	}

	public void ShowHelp()
	{
		HideSettingPage();
		HelpCam.SetActive(true);
		HelpManager.Instance.StartHelp("1#2#7#3#8#11#4#9#5#9#6#10#14#15#16",true);
		// HideSettingPage clears isShowing through AfterAnim, so it is set again here while help
		// is on screen.
		isShowing=true;
	}
	public void HideHelp()
	{
		HideAll();
		isShowing=false;
	}


	public void HideMgPage()
	{
		TargetBoard.obj.HideBlackImage();
		LController.isEnabled=true;
		HideAll();
		iTween.MoveTo(gameObject, iTween.Hash("x",UIResolutionSet.newPosX(5.93f),"y",1,"time",0.5f));
		// Off once it has slid out, so the next Setting_Btn opens it.
		Invoke("DisableIt",0.5f);
		isShowing=false;
	}

	void showmg()
	{
		MoreGamePage.SetActive(true);
		MgCamera.SetActive(true);
	}

	public void ShowSettingPage()
	{
		// An inactive panel opens; an active one closes and runs the back-navigation check.
		if(!gameObject.activeSelf)
		{
			isShowing=true;
			// About, More games and help leave it hidden (HideAll).
			SettingPage.SetActive(true);
			gameObject.SetActive(true);
			LController.isEnabled=false;

			if(PlayerPrefs.GetInt("FBLoginForFirstTime",0)==0)
			{
				FreeCoinsImg.SetActive(true);
			}else{
				FreeCoinsImg.SetActive(false);
			}
			settingsBtn.sprite=settingsImgs[1];
			
		}else{
			isShowing=false;
			HideSettingPage();
			BackNavController.BackNavigationCheck();
			settingsBtn.sprite=settingsImgs[0];
		}
		
	}

	/// <summary>
	/// Runs on every activation, including the one in ShowSettingPage, so the buttons scale in each
	/// time the panel opens.
	/// </summary>
	void OnEnable()
	{
		Open(false,true);
		AnimationToShow(true);
	}

	/// <summary>
	/// Every button's tweens are stopped and its scale is reset before new tweens start, so a show
	/// that cuts into a hide begins from a known size. objList must hold at least one item, and
	/// item 0 gets only a linear scale. Each later item also gets a punch 0.3 s after it starts.
	/// </summary>
	void AnimationToShow(bool status)
	{
		if(status)
		{
			for(int i=0;i<objList.Length;i++)
			{
				iTween.Stop(objList[i]);
				objList[i].transform.localScale=Vector3.zero;
			}
			
			iTween.ScaleTo(objList[0], iTween.Hash("scale", Vector3.one, "time", 0.15f, "delay", 0f,"easetype",iTween.EaseType.linear));
			for(int i=1;i<objList.Length;i++)
				{
					iTween.ScaleTo(objList[i], iTween.Hash("scale", Vector3.one, "time", 0.3f, "delay", 0f,"easetype","easeoutback"));
					iTween.PunchScale(objList[i], iTween.Hash("x", 0.15f,"y",-0.1f,"time", 0.3f,"delay",0.3f,"islocal",true,"easetype","easeoutback"));
				}
			
		}else{
			for(int i=0;i<objList.Length;i++)
				{
					iTween.Stop(objList[i]);
					objList[i].transform.localScale=Vector3.one;
				}
				iTween.ScaleTo(objList[0], iTween.Hash("scale", Vector3.zero, "time", 0.2f, "delay", 0f,"easetype",iTween.EaseType.linear));
				for(int i=1;i<objList.Length;i++)
				{
					iTween.ScaleTo(objList[i], iTween.Hash("scale", Vector3.zero, "time", 0.2f, "delay", 0f,"easetype","easeInback"));
					iTween.PunchScale(objList[i], iTween.Hash("x", 0.15f,"y",-0.1f,"time", 0.2f,"delay",0.3f,"islocal",true,"easetype","easeInback"));
				}
		}

		SettingCollider.SetActive(status);

	}

	/// <summary>
	/// Each page is checked in turn, so more than one hide can run from a single back press.
	/// </summary>
	public void CheckBackButton()
	{
			if(SettingPage.activeSelf)
			{
				HideSettingPage();
				
			}
			if(AboutPage.activeSelf)
			{
				HideAboutPage();
				
			}
			if(MoreGamePage.activeSelf)
			{
				HideMgPage();
				
			}
			if(HelpCam && HelpCam.activeSelf)
			{
				HideHelp();
				
			}
	}

	public override void backClose()
	{
		Debug.Log("escape here in settings");
		HideSettingPage();
	}


}

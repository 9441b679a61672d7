/*
 * Persistent singleton that shows the invite, ask-lives and exit popups and routes the back
 * button. showNewExitU5 acts as the dispatcher: it checks open popups in a fixed order, closes the
 * first one it finds and returns. Only when none applies does it open the in-game quit board or
 * toggle the exit popup. hideAllChildrens is the common reset that the show and hide paths start
 * from; it does not touch ExitImg, FeedBackBtn or FriendListPopup.
 */
using Facebook.Unity;
using UnityEngine;

public class ExitPage : MonoBehaviour
{
	public GameObject Close;

	public GameObject BG;

	public GameObject AllFriends;

	public GameObject AppFriends;

	public GameObject Send;

	public GameObject SelectAll;

	public GameObject Tint;

	public static ExitPage Obj;

	public Camera Exitcam;

	public Camera PopupCamera;

	public Camera ScrollCamera;

	public GameObject InviteBtn;

	public GameObject newExitBG;

	public GameObject ExitImg;

	public GameObject FriendListPopup;

	public GameObject FeedBackBtn;

	public GameObject InvitHint;

	private void Awake()
	{
		Obj = this;
		// Surviving scene loads lets every scene reach this instance through the static Obj.
		Object.DontDestroyOnLoad(gameObject);
		hideAllChildrens();
		FeedBackBtn.SetActive(false);
		InvitHint.SetActive(false);
	}

	public void ShowInviteOnly()
	{
		hideAllChildrens();
		// When not logged in to Facebook the page stays fully hidden, because everything was just
		// turned off.
		if (FB.IsLoggedIn)
		{
			Debug.Log("Renlatia ShowExitPage custom");
			Exitcam.gameObject.SetActive(true);
			Close.SetActive(true);
			BG.SetActive(true);
			InviteBtn.SetActive(true);
			InvitHint.SetActive(true);
			FBMainMenu.Instance.OpenPopup();
			AllFriends.SetActive(false);
			Send.SetActive(false);
			SelectAll.SetActive(false);
			AppFriends.SetActive(false);
			ExitImg.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike the invite view, this neither resets the other children first nor switches on
	/// Exitcam.
	/// </summary>
	public void ShowBGAskLives()
	{
		Debug.Log("ExitPage SHowGAskLives");
		Close.SetActive(true);
		BG.SetActive(true);
		AllFriends.SetActive(true);
		Send.SetActive(true);
		SelectAll.SetActive(true);
		Tint.SetActive(true);
		AppFriends.SetActive(true);
	}

	public void HideInviteOnly()
	{
		hideAllChildrens();
		ExitImg.SetActive(true);
		// The black overlay is hidden when it is already inactive, or when it is active while an
		// active "Exit_Invite" object exists. In both cases input is re-enabled afterwards.
		if (TargetBoard.obj && !TargetBoard.LevelIconClicked)
		{
			if (!TargetBoard.obj.BlackImage.activeInHierarchy)
			{
				TargetBoard.obj.HideBlackImage();
			}
			else if (TargetBoard.obj && TargetBoard.obj.BlackImage.activeInHierarchy && GameObject.Find("Exit_Invite") && GameObject.Find("Exit_Invite").activeInHierarchy)
			{
				TargetBoard.obj.HideBlackImage();
			}
			LController.isEnabled = true;
			Debug.Log("Hide Invite POPup");
		}
	}

	public void showNewExitU5()
	{
		Debug.Log("---- showNewExitU5-----");
		// An open requests list takes priority: it is destroyed and the press ends there.
		if (GameObject.Find("RequestsListPopup(Clone)"))
		{
			Debug.Log("---RequestListPopUpOpened");
			Object.Destroy(GameObject.Find("RequestsListPopup(Clone)"));
			return;
		}
		if (ScrollCamera)
		{
			if (TargetBoard.obj && TargetBoard.obj.BlackImage.activeInHierarchy && GameObject.Find("Exit_Invite") && GameObject.Find("Exit_Invite").activeInHierarchy)
			{
				TargetBoard.obj.HideBlackImage();
			}
			Debug.Log("--- showNewExitU5 scrollCamera-----");
			HideInviteOnly();
			FBMainMenu.IsFBPopupOpened = false;
			ScrollCamera.gameObject.SetActive(false);
			// The camera was turned off just above, so activeSelf is false here and the checks
			// continue.
			if (ScrollCamera.gameObject.activeSelf)
			{
				return;
			}
		}
		if (PopupCamera)
		{
			Debug.Log("---- showNewExitU5 PopupCamera-----");
			FBMainMenu.IsFBPopupOpened = false;
			iTween.MoveTo(FriendListPopup, iTween.Hash("y", 30, "time", 0.5f));
			// Returns unless the popup already sits at exactly y 30, so the press that starts the
			// slide goes no further.
			if (FriendListPopup.transform.position.y != 30f)
			{
				return;
			}
		}
		// In game, with no fail or complete screen and the game still running, the press closes
		// the first popup it finds showing. Only when none is open and the navigator declines does
		// it play a sound, open the quit board and pause the game.
		if (Application.loadedLevelName == "InGame" && GameObject.Find("LevelFailNew") == null && GameObject.Find("LevelCom") == null && !WinningConditions.obj.isGameOver)
		{
			Debug.Log(" HelpManager.isShowing " + HelpManager.isShowing);
			if (HelpManager.isShowing)
			{
				Debug.Log(" hide help pop in game.. ");
				HelpManager.Instance.checkBackButton();
			}
			else if (BoosterLockPopup.isShowing)
			{
				if (BoosterLockPopup.Obj)
				{
					BoosterLockPopup.Obj.checkBackButton();
				}
			}
			else if (PopUpNavigator.obj && PopUpNavigator.obj.OnExit)
			{
				if (onMouseDownFun.obj)
				{
					onMouseDownFun.obj.openIngameExitButtons(false);
				}
			}
			else if (BoosterStrip.isShowing)
			{
				BoosterStrip.obj.checkBackButton();
			}
			else
			{
				if (PopUpNavigator.obj && PopUpNavigator.obj.checkBackButton())
				{
					return;
				}
				RPlayer.obj.PlaySource5Clip(0, 1000);
				QuitBoard.obj.gameObject.SetActive(true);
				QuitBoard.obj.ShowQuitBoard();
				GameManager.gamePaused = true;
				Debug.Log("Quarebex Ingame Quit");
			}
		}
		else
		{
			Debug.Log("Quarebex Normal Quit");
			// The feedback button is offered only on these three scenes.
			if (Application.loadedLevelName == "Menu" || Application.loadedLevelName == "InGame" || Application.loadedLevelName == "LevelSelection")
			{
				FeedBackBtn.SetActive(true);
			}
			else
			{
				FeedBackBtn.SetActive(false);
			}
			if (PopUpNavigator.obj && PopUpNavigator.obj.checkBackButton())
			{
				Debug.Log(" PopUpNavigator isshowing");
				return;
			}
			// If a popup's flag is set but its instance is missing, the press falls through to the
			// next check.
			if (NewMoreFun.isShowing)
			{
				Debug.Log(" NewMoreFun isshowing");
				if (NewMoreFun.mee)
				{
					NewMoreFun.mee.checkBackButton();
					Debug.Log(" NewMoreFun checkBackButton");
					return;
				}
			}
			if (TargetBoard.DIscountShowing)
			{
				Debug.Log(" DIscountShowing isshowing");
				if (TargetBoard.obj)
				{
					TargetBoard.obj.HideDiscount();
					return;
				}
			}
			if (TargetBoard.obj)
			{
				Debug.Log(" TargetBoard isshowing");
				if (TargetBoard.obj.checkBackButton())
				{
					return;
				}
			}
			if (BoosterPanel.isShowing)
			{
				Debug.Log(" BoosterPanel checkBackButton");
				if (BoosterPanel.obj)
				{
					BoosterPanel.obj.checkBackButton();
					return;
				}
			}
			if (DailyChallenge.isShowing)
			{
				Debug.Log(" DailyChallenge isshowing");
				if (DailyChallenge.obj)
				{
					DailyChallenge.obj.checkBackButton();
					return;
				}
			}
			if (SettingPageAnim.isShowing)
			{
				Debug.Log(" SettingPageAnim isshowing");
				if (SettingPageAnim.obj)
				{
					SettingPageAnim.obj.CheckBackButton();
					return;
				}
			}
			if (LoadThisLevel.isShowing)
			{
				Debug.Log(" LoadThisLevel isshowing");
				if (onMouseDownFun.obj)
				{
					onMouseDownFun.obj.targetClose();
					return;
				}
			}
			if (GetMoreLifeAnim.isShowing)
			{
				Debug.Log(" GetMoreLifeAnim isshowing");
				if (GetMoreLifeAnim.obj)
				{
					GetMoreLifeAnim.obj.checkBackButton();
					return;
				}
			}
			// On level selection the back press returns to the menu instead of showing the exit
			// popup.
			if (Application.loadedLevelName == "LevelSelection")
			{
				Debug.Log("Menu is Loading From LevelSelction");
				AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("Menu");
				if (gameConfigs.mee)
				{
					gameConfigs.mee.showAsyncLoader();
				}
				return;
			}
			ShowGameExitPop();
		}
	}

	public void ShowGameExitPop()
	{
		// Works as a toggle: a second call while the popup is up hides it again. When the menu's
		// update popup is active, the update popup is closed and Exitcam stays off; otherwise the
		// exit camera is switched on.
		if (!newExitBG.activeSelf)
		{
			if (Menu.obj && Menu.obj.updatePopUpInMenu.activeSelf)
			{
				gameConfigs.mee.updatePopup.SetActive(false);
			}
			else
			{
				Exitcam.gameObject.SetActive(true);
			}
			newExitBG.SetActive(true);
			gameConfigs.ismoreGamesShowing = true;
		}
		else
		{
			HideExitPage();
		}
	}

	public void HideExitPage()
	{
		hideAllChildrens();
		gameConfigs.ismoreGamesShowing = false;
		if (Application.loadedLevelName == "InGame")
		{
			QuitBoard.obj.HideQuitBoard();
		}
	}

	/// <summary>
	/// Same as HideExitPage, but also unpauses the game to undo the pause set when the quit board
	/// opened.
	/// </summary>
	public void hideNewExitU5()
	{
		Debug.Log("---- hideNewExitU5-----");
		hideAllChildrens();
		gameConfigs.ismoreGamesShowing = false;
		if (Application.loadedLevelName == "InGame")
		{
			QuitBoard.obj.HideQuitBoard();
			GameManager.gamePaused = false;
		}
	}

	private void hideAllChildrens()
	{
		newExitBG.SetActive(false);
		Exitcam.gameObject.SetActive(false);
		Close.SetActive(false);
		BG.SetActive(false);
		AllFriends.SetActive(false);
		Send.SetActive(false);
		SelectAll.SetActive(false);
		Tint.SetActive(false);
		AppFriends.SetActive(false);
		InviteBtn.SetActive(false);
		InvitHint.SetActive(false);
	}
}

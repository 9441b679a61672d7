/*
 * Turns clicks on collider-based UI objects into game actions by looking at the name of the
 * clicked object. Releasing the mouse on an object schedules AfterClick 0.2 seconds later, and
 * AfterClick compares gameObject.name against a long run of separate if checks. Each matching
 * branch calls shared singletons such as RPlayer.obj, BackNavController, PopUpNavigator.obj,
 * TargetBoard.obj, LController and GoogleIAB, or starts an async scene load. A few static flags
 * stop the dispatch early, so where a branch sits in the method decides whether it can run while
 * those popups are open. The same component sits on many buttons, and the static fields are shared
 * by all of those copies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Parse;
using Facebook.Unity;
using Prime31;
using UnityEngine.UI;

/// <summary>
/// The class has no click state of its own. Each instance acts only on the name of the GameObject
/// it is attached to, so renaming a button in a scene changes which branch it triggers.
/// </summary>
public class onMouseDownFun : MonoBehaviour {

	public bool EnablePress = true;
	private GameObject LevelstartBoard;
	/// <summary>
	/// Holds the name of the parent of the last pressed "Plus" button, which is the booster slot
	/// name passed to BoosterPanel. ShowBooster clears it after use.
	/// </summary>
	public static string clickBtName = "";
	public static string b_note = "";
	/// <summary>
	/// Set to true by the "endgame" button before PopUpNavigator.OkClicked runs. This code only
	/// sets it; it never clears it.
	/// </summary>
	public static bool EndCLick;
	private int index;
	/// <summary>
	/// Static handle to this component. Every instance writes itself here in Awake, so it points at
	/// whichever button woke up last.
	/// </summary>
	public static onMouseDownFun obj;
	/// <summary>
	/// Remembers which video button was dimmed, so the enabledVideobtn coroutine can restore that
	/// same object 20 seconds later.
	/// </summary>
	private GameObject VideoBTn;
	/// <summary>
	/// Opens the booster panel for the slot stored in clickBtName, then empties the name so a later
	/// call cannot reuse a stale slot.
	/// </summary>
	void ShowBooster()
	{
		BoosterPanel.obj.DisplayBooster(clickBtName);
		clickBtName = "";
	}


	/// <summary>
	/// Registers this instance as obj. If a fade overlay exists, it is switched off so a newly
	/// loaded scene does not stay covered.
	/// </summary>
	void Awake()
	{
		obj = this;
		if(FadeImage.Instance)
		{
			FadeImage.Instance.SetFade(false);
		}
	}

	/// <summary>
	/// Waits for a Play Games sign-out to take effect before the menu refreshes its sign-in button.
	/// </summary>
	void waitAndCheckImage (){

		// The "G_signout" branch deletes the PGSSignedIn key. While that key is missing and the
		// service still reports signed in, this re-invokes itself every second, and it continues
		// only once sign-out is visible.
		if(!PlayerPrefs.HasKey("PGSSignedIn") && PlayGameServices.isSignedIn())
		{
			Invoke("waitAndCheckImage", 1f);
			return;
		}
		// The menu may not exist in the current scene, so the refresh is skipped when no Menu is
		// found.
		Menu Menuobj = GameObject.FindObjectOfType<Menu>();
		if(Menuobj)
		{
			Debug.Log("Player signout check " + PlayGameServices.isSignedIn());
			Menuobj.CheckGoogleSignin ();
		}
	}
	
	/// <summary>
	/// Runs 0.2 seconds after a click is released. Every if is checked in turn, so one name can
	/// fire several branches; "ChallengeClose", for example, matches two separate blocks. The three
	/// early returns split the method into tiers: the on-demand levels view blocks everything; the
	/// more-games page blocks purchases and everything after them; an open Facebook popup blocks
	/// everything from "Demand" onward.
	/// </summary>
	void AfterClick(){
		// While the on-demand levels view is open, no button handled here does anything.
		if(OnDemandLevels.IsOpened)
		{
			return;
		}

		// Opens the more-games page and disables level-controller input. hideNewMoreFun
		// ("MoreFun_close") reverses both settings.
		if(gameObject.name == "More_gm")
		{
			NewMoreFun.mee.OpenMgPage ();
			LController.isEnabled = false;
			NewMoreFun.isShowing = true;
		}
		
		if(gameObject.name == "MoreFun_close")
		{
			hideNewMoreFun();
		}
		if(gameObject.name == "Unlimited_close")
		{
			Menu.obj.HideUnlimitedPopup();
		}
		
		if(gameObject.name == "FeedBack")
		{
			Debug.Log ("Open OpenFeedbackPopup .....");
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);		
			gameConfigs.ismoreGamesShowing = false;
			BackNavController.BackNavigationCheck();
			// Sends feedback with the stored unlocked-levels count appended after blank lines. The
			// "FeedBackDirect" branch sends the same body under a different subject.
			gameConfigs.mee.sendGmailFeebBack("PastryMania Feedback InGame","\n\n\nLevels Unlocked="+PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr));
			Debug.Log ("feed back....");
		}
		
		if(gameObject.name == "FeedBackDirect")
		{
			gameConfigs.mee.sendGmailFeebBack("PastryMania Feedback Loading","\n\n\nLevels Unlocked="+PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr));
		}
		
		if(gameObject.name == "ExtiYes")
		{
			Application.Quit();
			Debug.Log ("Exitpage QuitYes..");
		}
		if(gameObject.name == "ExitNo")
		{
			Debug.Log ("Exitpage QuiNo..");
			ExitPage.Obj.hideNewExitU5 ();
		}
		if(gameObject.name == "Exit_Invite")
		{
			FBMainMenu.Instance.InviteFriendsOnExitPage();
		}
		
		if(gameObject.name == "FBpopClose")
		{
			BackNavController.BackNavigationCheck();
		}
		if(gameObject.name == "DiscpopClose")
		{
			BackNavController.BackNavigationCheck();
		}
		
		if(gameObject.name == "InviteClose")
		{
			ExitPage.Obj.HideInviteOnly();
		}
		
		
		// Cancels the quit board and resumes play. gamePaused is cleared both before and after
		// hiding the board and cancelling its pending invoke.
		if(gameObject.name == "Quit_No")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			BackNavController.BackNavigationCheck();
			GameManager.gamePaused = false;
			QuitBoard.obj.HideQuitBoard();
			QuitBoard.obj.CancelLFInvoke();
			GameManager.gamePaused = false;
		}
		// Confirms quitting mid-level. It fades out, pauses, toggles the background music, plays
		// the game-over sound and shows the level-fail popup. The quit is then recorded in two
		// places: a per-level counter keyed "L<level>", and a Parse analytics event.
		if(gameObject.name == "Quit_Yes")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
			BackNavController.BackNavigationCheck();
			QuitBoard.obj.HideQuitBoard();
			GameManager.gamePaused = true;
			GameManager.mee.audioScript.toggleBGM();
			GameManager.mee.audioScript.gameOverSoundFx.play();
			PopUpNavigator.obj.ShowLevelFail();
			// myQuits may be null, for example before the analytics objects exist, so the counter
			// is only touched when it is present.
			if(GameConfigs2015.myQuits != null)
			{
				GameConfigs2015.myQuits.Increment("L"+BalaLevelParserXML.currentLevel);
				GameConfigs2015.myQuits.SaveAsync();
			}
			// The event payload carries the current level number as text and the fixed event type
			// "quits".
			Dictionary<string,string> myEvent = new Dictionary<string,string>();
			myEvent.Add("level",BalaLevelParserXML.currentLevel.ToString());
			myEvent.Add("etype","quits");
			ParseAnalytics.TrackEventAsync("balutm",myEvent);
		}
		
		// Every branch above this line still runs while the more-games page is showing. Purchases
		// and every later branch do not.
		if(gameConfigs.ismoreGamesShowing)
		{
			return;
		}
		
		// StartsWith is used, so any button whose name begins with this prefix buys the current
		// sale product.
		if(gameObject.name.StartsWith("Discount_buy"))
		{
			GoogleIAB.purchaseProduct(gameConfigs.currentSale_LS_Vo.productID);
		}
		if(gameObject.name.StartsWith("Discount2_buy"))
		{
			GoogleIAB.purchaseProduct(gameConfigs.currentSale_ManyLF_Vo.productID);
		}
		
		// The "Offers" buttons buy fixed entries of InAppPurchaseManager.allSkus by index: 8, 9
		// and 10.
		if(gameObject.name == "Offers1")
		{
			
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[8]);
			
		}
		if(gameObject.name == "Offers2")
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[9]);
		}
		if(gameObject.name == "Offers3")
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[10]);
		}

		
		if(gameObject.name.StartsWith("NewOfferBtn"))
		{
			GoogleIAB.purchaseProduct(gameConfigs.currentSale_ForStore_Vo.productID);
		}
		
		if(gameObject.name.StartsWith("DiscountID"))
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[11]);
			PopUpNavigator.obj.ShowLevelFail();
		}
		
		// "Buy10" has to be tested before the general "Buy" prefix, because it also starts with
		// "Buy". The else-if makes it buy allSkus[6] instead of being parsed as index 10.
		if(gameObject.name.StartsWith("Buy10"))
		{
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[6]);
		}
		else if(gameObject.name.StartsWith("Buy"))
		{
			// The digits after "Buy" are a 1-based SKU index. For "Buy3", Substring(3, 4-3) gives
			// "3", so allSkus[2] is bought. A name that starts with "Buy" but has no number after
			// it makes int.Parse throw.
			int indx = int.Parse(gameObject.name.Substring(3,gameObject.name.Length-3));
			Debug.Log("buy No "+gameObject.name.Substring(3,gameObject.name.Length-3));
			Debug.Log("pro id: "+InAppPurchaseManager.allSkus[indx-1]);
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[indx-1]);
		}
		
		
		if(gameObject.name == "PromoBtn")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			gameConfigs.mee.usePromoCode("Enter Promo Code to Get 275 Coins Free, worth $9.99","PROMO2015");
		}

		if(name == "DownlaodFreeGame")
		{
			Application.OpenURL(GameConfigs2015.DownLoadFreegameData);
		}



		// Names look like "Download_<n>". Splitting "Download_2" on '_' gives "2", so moreGame is
		// 2.
		if(name.Contains("Download_"))
		{
			int moreGame = int.Parse(name.Split(new char[]{'_'})[1]);
			
			// Only indices below the array length open a link, so a button with no matching entry
			// does nothing.
			if(moreGame < GameConfigs2015.allMoregamesLinkData.Length)
			{
				Application.OpenURL(GameConfigs2015.allMoregamesLinkData[moreGame]);
			}
		}
		
		// Everything from here down is ignored while the Facebook popup is open.
		if(FBMainMenu.IsFBPopupOpened)
		{
			return;
		}
		// With 15 or fewer unlocked levels, the lock notice is shown instead. Otherwise the button
		// toggles: it closes the unlock panel if that panel is active, and if not, it opens the
		// on-demand levels view.
		if(name=="Demand")
		{
			if(PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr)<=15)
			{
				DemandLock.Instance.gameObject.SetActive(true);
			}
			else
			{
				if(DemandUnlock.Instance.gameObject.activeSelf)
				{
					DemandUnlock.Instance.Close();
					BackNavController.BackNavigationCheck();
				}
				else
				{
					OnDemandLevels.Instance.Open();
				}
			}
		}
		if(name=="Challenge")
		{
			BackNavController.BackNavigationCheck();
		}
			
		if(name == "ChallengeClose")
		{
			BackNavController.BackNavigationCheck();
		}
		if(name=="CollectReward")
		{
			RPlayer.obj.PlaySource4Clip (1,1000);
			BackNavController.BackNavigationCheck ();
		}
		
		if(name=="RewardAgain")
		{
			BackNavController.BackNavigationCheck ();
		}
		if(name=="DemandClose")
		{
			BackNavController.BackNavigationCheck();
		}
		//////////////    MENU PAGE
		if(gameObject.name == "Menu_Play"  && !gameConfigs.IsSubscribePopupOpened)
		{
			// "Menu_Play" is ignored while the subscribe popup is open. It hides the plus buttons
			// first, then plays the cloud animation and the play sound.
			if(PlusButtonsAPIExample.mee)
			{
				PlusButtonsAPIExample.mee.HideButtons();
			}
			RPlayer.obj.PlayClip(tpType.cookie_bar, 1000);
			Menu.obj.CloudAnim();
			Menu.obj.playPlaySound();
		}
		
		if (gameObject.name == "ACHBTN") {
			RPlayer.obj.PlayClip(tpType.cookie_bar, 1000);
			GSConfig.ShowAchievements();
		}
		if (gameObject.name == "ACH BT") {
			RPlayer.obj.PlayClip(tpType.cookie_bar, 1000);
			GSConfig.ShowAchievements();
		}		
		if (gameObject.name == "Leader Button") {
			RPlayer.obj.PlayClip(tpType.cookie_bar, 1000);
			GSConfig.ShowLeaderBoard();
		}		
		// Authentication starts only when the player is not already signed in, so repeated taps do
		// not restart it.
		if (gameObject.name == "G_signin") {

			if(!PlayGameServices.isSignedIn())
			{
				PlayGameServices.authenticate();
			}



		}


		if (gameObject.name == "G_signout") {
			PlayGameServices.signOut();
			PlayerPrefs.DeleteKey("PGSSignedIn") ;
			// After signing out, the menu is refreshed through waitAndCheckImage, which waits
			// until the service reports the sign-out.
			Invoke ("waitAndCheckImage", 1);
		}
		
		if(gameObject.name == "LS_Help")
		{
			SettingPageAnim.obj.ShowHelp();
		}
		// ENd MENU PAGE

		
		////  LEVEL SELECTION
		if(gameObject.name == "LC_Next")
		{
			// "LC_Next" hides the overlays and then branches on the kind of level.
			if(PlusButtonsAPIExample.mee)
			{
				PlusButtonsAPIExample.mee.HideButtons();
			}
			if(SliderControlHorizontal.mee)
			{
				SliderControlHorizontal.mee.HideMe();
			}
			// For a normal level, it marks Next as clicked and shows the rating popup, which
			// handles what comes next. For an on-demand level, it goes straight back to level
			// selection.
			if(!TargetBoard.isOnDemandLevel)
			{
				LController.isnextClicked = true;
				if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
				LcAnim.Obj.ShowRatepopup ();
			}
			else
			{
				AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("LevelSelection");
				if(gameConfigs.mee)
				{
					gameConfigs.mee.showAsyncLoader();
				}
			}
		}

		if(gameObject.name == "FreeDownloadClose")
		{
			LController.isEnabled = true;
			BackNavController.BackNavigationCheck();
		}
		

		
		if(gameObject.name == "ADDD")
		{
			print("show ad");
		}
		
		// Rewarded-video button. Unity Ads is initialized lazily, and the ad is shown only if the
		// "rewardedVideo" placement is ready, so a tap while it is not ready does nothing.
		if (gameObject.name == "VideoBtn") {
			if (!Advertisement.isInitialized) {
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			}
			if (Advertisement.IsReady ("rewardedVideo")) {

				Advertisement.Show ("rewardedVideo", new ShowOptions
				{
					resultCallback = result => {

						Debug.Log ("UnityAdsss=" +result.ToString());
						// The result is matched by its string form. Only a finished view gives a
						// reward; any other result shows a toast and gives nothing.
						if(result.ToString() == "Finished"){
							// A life is added only below CountTimer.MAX_NO_OF_LIVES. At the cap,
							// the view still dims the button but adds nothing.
							if (PlayerPrefs.GetInt ("GameLifes") < CountTimer.MAX_NO_OF_LIVES) {
								CountTimer.Instance.AddLives (1);
							}
							// The button is disabled and faded to 0.4 alpha, then enabledVideobtn
							// restores it after 20 seconds. This limits how often rewards can be
							// taken.
							GetComponent<BoxCollider>().enabled = false ;
							VideoBTn = gameObject;
							iTween.FadeTo(gameObject, 0.4f,1f);
							StartCoroutine(enabledVideobtn());
						}else{
							gameConfigs.mee.jarToast("You skipped...life not added");
						}
					}
				});
				// The "VAds" counter goes up when the ad is shown, before any result is known, so
				// skipped views are counted too.
				if(GameConfigs2015.myOthers != null)
				{
					GameConfigs2015.myOthers.Increment ("VAds");
					GameConfigs2015.myOthers.SaveAsync ();
				}
			}
		}
		
		if(gameObject.name == "GoldBoxCLose")
		{
			GoldCoinBox.obj.ShowGoldBox ();
			RPlayer.obj.PlaySource5Clip (tpType.dressUp, 1000);
		}
		if(gameObject.name == "ChallengeClose")
		{
			LController.ChallengeMode = false;
			TargetBoard.obj.HideChallengeMode ();
		}
		// Marks the end-game choice through EndCLick before passing 0 to OkClicked.
		if(gameObject.name == "endgame")
		{
			EndCLick = true;
			PopUpNavigator.obj.OkClicked (0);
		}
		if(gameObject.name == "keepmoving")
		{
			PopUpNavigator.isContinuedGame = true;
			PopUpNavigator.obj.KeepPlayingClicked ();
		}
		if(gameObject.name == "Time_keepmoving")
		{
			PopUpNavigator.isContinuedGame = true;
			PopUpNavigator.obj.TimekeepPlayin ();
		}
		
		// Replay from level fail, or retry from level complete. Target data is reset and the
		// pregame values are reloaded. With at least one life left, booster selections are cleared
		// and InGame is reloaded. With no lives, it goes to level selection.
		if(gameObject.name == "LF_Replay" || gameObject.name == "Retry_Lc")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			if(SliderControlHorizontal.mee)
			{
				SliderControlHorizontal.mee.HideMe();
			}
			TargetBoard.Resettarget();
			TargetBoard.PregameValues = BalaLevelParserXML.getMyBoardColumnsData(1);
			if(PlayerPrefs.GetInt("GameLifes") > 0){
				if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
				ResetValues ();
				AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("InGame");
				if(gameConfigs.mee)
				{
					gameConfigs.mee.showAsyncLoader();
				}
				if(GameConfigs2015.myLL != null)
				{
					GameConfigs2015.myLL.Increment("L"+BalaLevelParserXML.currentLevel);
					GameConfigs2015.myLL.SaveAsync();
				}
			}else{
				// With zero lives, the scene goes back to level selection, and the level-load
				// counter is not incremented.
				if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
				AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("LevelSelection");
				if(gameConfigs.mee)
				{
					gameConfigs.mee.showAsyncLoader ();
				}
			}
		}
		
		if(gameObject.name == "Skip_Level_No")
		{
			BackNavController.BackNavigationCheck();
		}
		
		if(gameObject.name == "Close_Ach")
		{
			LcAnim.Obj.HideAchievemntPopup ();
		}
		
		if(gameObject.name == "DialyChallenge_Close")
		{
			DialyChallengeController.Instance.ShowLevelSelection();
		}
		
		if(gameObject.name == "Rating_Yes")
		{
			LcAnim.Obj.RateNow ();
		}

		if(gameObject.name == "Rating_YesPush")
		{
			BackNavController.BackNavigationCheck();
			PushNotificator.setPushTag("Rtd","1");
			Application.OpenURL("market://details?id=" + gameConfigs.gamePackageID);
		}
		
		if(gameObject.name == "Rating_No")
		{
			LcAnim.Obj.HideRatingPopup ();
			PushNotificator.setPushTag("Rtdc","1");
		}
		if(gameObject.name == "Fact_close")
		{
			LcAnim.Obj.HideFactPopup ();
		}
		if(gameObject.name == "Moregames" && !gameConfigs.IsSubscribePopupOpened)
		{
			SettingPageAnim.obj.ShowMgPage ();
		}
		
		if(gameObject.name == "FBLikeNew")
		{
			FBMainMenu.LikeONFB();
			InitializeParseUser.storeAnlyticsData("Like");
		}
		
		if(gameObject.name == "LC_Close")
		{
			if(PlusButtonsAPIExample.mee)
			{
				PlusButtonsAPIExample.mee.HideButtons();
			}
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			if(SliderControlHorizontal.mee)
			{
				SliderControlHorizontal.mee.HideMe();
			}
			if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
			if(!LcAnim.IsFBscoreBeated)
			{
				LController.isEnabled = true;
				AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("LevelSelection");
				if(gameConfigs.mee)
				{
					gameConfigs.mee.showAsyncLoader();
				}
			}
			else
			{
				LcAnim.Obj.ShowFBpopup ();
			}

			BackNavController.BackNavigationCheck();
		}
		
		// All three in-game exit buttons are ignored while the help overlay is showing or once the
		// game is over.
		if(gameObject.name == "Ingame_Exit" && !TargetBoard.IsHelpShowing && !WinningConditions.obj.isGameOver)
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			openIngameExitButtons();
		}
		
		if(gameObject.name == "resume" && !TargetBoard.IsHelpShowing && !WinningConditions.obj.isGameOver)
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			openIngameExitButtons();
			BackNavController.BackNavigationCheck();
		}
		
		// "Exit" opens the exit buttons and also pauses the game. It sets OnExit before showing
		// the quit board, so the later quit choice knows where it came from.
		if(gameObject.name == "Exit" && !TargetBoard.IsHelpShowing && !WinningConditions.obj.isGameOver)
		{
			openIngameExitButtons();
			BackNavController.BackNavigationCheck();
			PopUpNavigator.obj.OnExit = true;
			GameManager.gamePaused = true;
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			QuitBoard.obj.ShowQuitBoard ();
		}
		
		if(gameObject.name == "FreeLivesClose")
		{
			TargetBoard.obj.HideFreeLivesPage();
		}
		
		
		//////////////////Popups/////
		
		if(gameObject.name == "LF_Close")
		{
			// Closes level fail and loads level selection through gotoLevelSelection, which plays
			// the click sound a second time.
			RPlayer.obj.PlaySource5Clip(tpType.godfather,1000);
			gotoLevelSelection ();
		}
		
		// Starts the selected level: it shows the pieces, hides the slider, fades out and
		// remembers played on-demand levels. The music fades to volume 0 over 0.2 seconds while
		// InGame loads.
		if(gameObject.name == "TR_Play")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			LController.obj.ShowPieces();
			if(SliderControlHorizontal.mee)
			{
				SliderControlHorizontal.mee.HideMe();
			}
			// The best score is reset to 0 so that a value from a previous level can never carry
			// over when no online score is found.
			SliderControlHorizontal.CurrentPlayerLevelBestScore = 0;
			if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
			if(TargetBoard.isOnDemandLevel)
			{
				BalaLevelParserXML.mee.StoreUserPlayedDemandLevels();
			}
			iTween.AudioTo (gameObject, iTween.Hash ("audiosource", RPlayer.obj.MUSICSOURCE, "volume", 0f, "time", 0.2f));
			AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("InGame");
			if(gameConfigs.mee)
			{
				gameConfigs.mee.showAsyncLoader();
			}
			

			Debug.Log("---- currentPlayerBestScore 1111 :::"+SliderControlHorizontal.CurrentPlayerLevelBestScore);
			if(FB.IsLoggedIn)
			{
				string levelStr = "level"+BalaLevelParserXML.currentLevel.ToString()+"";
				if(FB.IsLoggedIn && ParseUser.CurrentUser != null && ParseUser.CurrentUser.ContainsKey(levelStr))
				{
					// Parse stores the best score under "level<n>", for example "level12". If the
					// stored value is not an integer, TryParse writes 0.
					int.TryParse(ParseUser.CurrentUser[levelStr].ToString(),out SliderControlHorizontal.CurrentPlayerLevelBestScore);
				}
			}
			Debug.Log("---- currentPlayerBestScore 2222 :::"+SliderControlHorizontal.CurrentPlayerLevelBestScore);

			if(GameConfigs2015.myLL != null)
			{
				GameConfigs2015.myLL.Increment("L"+BalaLevelParserXML.currentLevel);
				GameConfigs2015.myLL.SaveAsync();
			}

			// Challenge levels are counted relative to 999: level 1000 increments "DCL1", and
			// level 1003 increments "DCL4".
			if(LController.ChallengeMode && GameConfigs2015.myOthers != null)
			{
				GameConfigs2015.myOthers.Increment("DCL"+(BalaLevelParserXML.currentLevel-999));
				GameConfigs2015.myOthers.SaveAsync();
			}
		}
		
		if(gameObject.name == "TR_Close")
		{
			targetClose();
			BackNavController.BackNavigationCheck();
		}

		if(gameObject.name == "DiscriptPopupClose")
		{
			BoosterLockPopup.Obj.HideBoosterLockpopup();
		}
		
		// These buttons add a fixed number of coins directly, with no store purchase. For example,
		// "buy_9.99" adds 275.
		if(gameObject.name == "buy_0.99")
		{
			StoreManager.AddCoins(25, false); 
		}
		if(gameObject.name == "buy_4.99")
		{
			StoreManager.AddCoins(135, false);
		}
		
		if(gameObject.name == "buy_9.99")
		{
			StoreManager.AddCoins(275, false);
		}
		
		
		if(gameObject.name == "buy_19.99")
		{
			StoreManager.AddCoins(575, false);
		}
		
		if(gameObject.name == "buy_49.99")
		{
			StoreManager.AddCoins(1475, false);
		}
		
		if(gameObject.name == "buy_99.99")
		{
			StoreManager.AddCoins(3175, false);
		}

		if(gameObject.name == "PUR_Close")
		{
			PUR_FUN_CLOSE();
		}
		if(gameObject.name == "LS_PUR_Close")
		{
			LS_PUR_CLOSE();
			BackNavController.BackNavigationCheck();
		}
		
		// The booster slot is read from the parent's name, so the "Plus" button must sit directly
		// under the slot object.
		if(gameObject.name == "Plus")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			clickBtName = gameObject.transform.parent.name;
			BoosterPanel.obj.DisplayBooster (clickBtName);
		}
		
		if(gameObject.name == "SPClose")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			BoosterPanel.obj.HideSelectBooster();
			
		}
		
		if(gameObject.name=="BPClose")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			hideBoosterPanel();
			BackNavController.BackNavigationCheck();

			Debug.Log("gameObject.name "+gameObject.name+" "+WinningConditions.Maxlevelplayed+" "+gameConfigs.IsSubscribePopupOpened);
		}
		
		if(gameObject.name == "BOOSTER_BUY")
		{
			print("GOT IN BUY....");
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			
			BoosterPanel.obj.PurchaseBooster ();
		}
		
		if(gameObject.name == "SpinWheelBtn")
		{
			RPlayer.obj.PlayClip(tpType.godfather, 1000);
			LController.lcpause = true;
			LController.obj.HidePieces();
			SpinWheelAnim.obj.ShowSpinWheel ();
		}
		if(gameObject.name == "Spin_Close")
		{
			LController.lcpause = false;
			SpinWheelAnim.obj.HideSpinWheel();
			LController.obj.ShowPieces();

			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
		}
		
		
		// The bet can only change while raisemoney is set and spincount is not zero. Each tap
		// moves betAmount by one betIncrement.
		if(gameObject.name == "Spin_Plus")
		{
			if(Spinit.raisemoney && Spinit.spincount != 0)
			{
				Spinit.betAmount += Spinit.betIncrement;
			}
		}
		if(gameObject.name == "Spin_Minus")
		{
			if(Spinit.raisemoney && Spinit.spincount != 0)
			{
				Spinit.betAmount -= Spinit.betIncrement;
			}
		}
		// The store and settings buttons are ignored after the max level has been played, or while
		// the subscribe popup is open.
		if(gameObject.name == "CoinsPlus" && !WinningConditions.Maxlevelplayed &&  !gameConfigs.IsSubscribePopupOpened)
		{
			TargetBoard.obj.ShowStorepage();
		}
		if(gameObject.name == "LifesPlus")
		{
			TargetBoard.obj.ShowLifespage ();
		}
		if(gameObject.name == "Setting_Btn" && !WinningConditions.Maxlevelplayed &&  !gameConfigs.IsSubscribePopupOpened)
		{
			SettingPageAnim.obj.ShowSettingPage();
			if(RPlayer.obj)
			{
				RPlayer.obj.PlayClip (tpType.cookie_bar, 1000);
			}
		}
		if(gameObject.name == "Setting_Close")
		{
			LController.obj.ShowPieces();
			RPlayer.obj.PlaySource5Clip (tpType.godfather, 1000);
			SettingPageAnim.obj.HideSettingPage();
			
		}
		if(gameObject.name == "Setting_HomeBT")
		{
			if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
			Debug.Log("Menu is Loading From Settings");
			RPlayer.obj.PlaySource5Clip (tpType.godfather, 1000);
			AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("Menu");
			if(gameConfigs.mee)
			{
				gameConfigs.mee.showAsyncLoader();
			}
		}
		
		if(gameObject.name == "About_Btn"  && !gameConfigs.IsSubscribePopupOpened)
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			SettingPageAnim.obj.HideSettingPage();
			SettingPageAnim.obj.ShowAboutPage();
			
		}
		if(name == "About_Close")
		{
			AboutPage.obj.HideAboutPage();
			
		}
		
		if(gameObject.name == "HomeBT")
		{
			QuitBoard.obj.HideQuitBoard();
			GameManager.gamePaused= false;
			if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
			Debug.Log("Menu is Loading From Clicking On Home Btn");
			AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("Menu");
			if(gameConfigs.mee)
			{
				gameConfigs.mee.showAsyncLoader();
			}
		}
		
		// Toggle buttons are named after their current state, so a click switches to the opposite:
		// "iSound_On" turns sound off, and "iSound_Off" turns it on. The same pattern holds for
		// music, hints and notifications below.
		if(gameObject.name == "iSound_On")
		{
			Debug.Log ("--- in game sound on clicked" );
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			PopUpNavigator.obj.SoundOff();
		}
		
		if(gameObject.name == "iSound_Off")
		{
			Debug.Log ("--- in game sound off clicked" );
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			PopUpNavigator.obj.SoundOn ();
		}
		
		if(gameObject.name == "iMusic_On")
		{
			Debug.Log ("--- in game music on clicked" );
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			PopUpNavigator.obj.MusicOff();
		}
		
		if(gameObject.name == "iMusic_Off")
		{
			Debug.Log ("--- in game music off clicked" );
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			PopUpNavigator.obj.MusicOn ();
		}
		
		if(gameObject.name == "Sound_On")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			TargetBoard.obj.SoundOff();
		}
		
		if(gameObject.name == "Sound_Off")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			TargetBoard.obj.SoundOn ();
		}
		
		if(gameObject.name == "Music_On")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			TargetBoard.obj.MusicOff();
		}
		
		if(gameObject.name == "Music_Off")
		{
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			TargetBoard.obj.MusicOn ();
		}

		// Turning notifications on stores the push tag as "pnid" only when InitializeParseUser.mee
		// exists and the tag is longer than two characters. The user is saved in every case.
		if(gameObject.name == "Notific_Off")
		{
			
			TargetBoard.obj.Notific_On();
			if(InitializeParseUser.mee && !string.IsNullOrEmpty(PushNotificator.PushTag) && PushNotificator.PushTag.Length>2 )
			{ParseUser.CurrentUser["pnid"] = PushNotificator.PushTag;}
			ParseUser.CurrentUser.SaveAsync();
			}
		
		if(gameObject.name == "Notific_On")
		{
			
			TargetBoard.obj.Notific_Off();
			// Turning notifications off writes the marker "off" in place of a push tag.
			ParseUser.CurrentUser["pnid"] = "off";
			ParseUser.CurrentUser.SaveAsync();
		}

		
		if(gameObject.name == "Hints_Off")
		{
			TargetBoard.obj.HintOn();
		}
		
		if(gameObject.name == "Hints_On")
		{
			TargetBoard.obj.HintsOff();
		}
		
		// Passes 3 to ConformPurchasesBooster. The "No" branch clears the pending purchases and
		// hides the confirmation.
		if(gameObject.name == "Boo_Conf_Yes")
		{
			Extrapack_btns.ConformPurchasesBooster (3);
		}
		
		if(gameObject.name == "Boo_Conf_No")
		{
			Extrapack_btns.ClearPurchases();
			BoosterStrip.obj.HidePurchaseConform ();
		}
		
		// Each share button sends the same fixed message with a link specific to that channel,
		// through FBMainMenu.
		if(gameObject.name == "Twitter")
		{
			FBMainMenu.Instance.TwitterShare("Pastry Mania - Yummy, Delicious, Fun and Challenging. Play Here :", "http://share.example/pastrymania/tw/");
		}
		
		if(gameObject.name == "Messanger")
		{
			FBMainMenu.Instance.FBMessangerShare("Pastry Mania - Yummy, Delicious, Fun and Challenging. Play Here :", "http://share.example/pastrymania/fm");
		}
		
		if(gameObject.name == "Whatsup")
		{
			FBMainMenu.Instance.WhatsappShare("Pastry Mania - Yummy, Delicious, Fun and Challenging. Play Here :", "http://share.example/pastrymania/wa");
		}
		if(gameObject.name == "Fact_share_push")
		{
			BackNavController.BackNavigationCheck();
		}
		if(gameObject.name == "FBpopup_close")
		{
			LcFBShare.Obj.FBpopupClose ();
		}
		
		if(gameObject.name == "CancelBT")
		{
			// Find returns only active objects, so this works only while the update popup is
			// visible.
			GameObject.Find("UpdatePopup").SetActive (false);
		}
		if(gameObject.name == "UpdateBT")
		{
			InitializeParseUser.storeAnlyticsData("updating");
			Application.OpenURL("market://details?id=com.daldalor.fruitjuice");
		}
		
		// Clicking the ticked box unticks it: sharing on Next is turned off and the check marks
		// are swapped. "untickShareBox" does the reverse.
		if(gameObject.name == "tickShareBox")
		{
			LcAnim.Obj.shareOnNextBtn = false;
			LcAnim.Obj.shareTickMark.SetActive (false);
			LcAnim.Obj.shareUnTickMark.SetActive (true);
		}
		
		if(gameObject.name == "untickShareBox")
		{
			Debug.Log("---untickShareBox click-----");
			LcAnim.Obj.shareOnNextBtn = true;
			LcAnim.Obj.shareTickMark.SetActive (true);
			LcAnim.Obj.shareUnTickMark.SetActive (false);
		}

		if(gameObject.name == "savedgames")
		{
			Debug.Log("---savedgames click-----");
			GSConfig.ShowSavedGames();
		}	

		//pageBackCollider_settings
		if(gameObject.name == "pageBackCollider_settings")
		{
			BackNavController.BackNavigationCheck();
		}
		if(gameObject.name == "pageBackCollider_IngameSettings")
		{
			openIngameExitButtons();
		}
		if(gameObject.name == "PowerupboardClose")
		{
			BackNavController.BackNavigationCheck();
		}
		//Boosterbutton
		if(gameObject.name.Contains("Boosterbutton")){
			// "Boosterbutton" is 13 characters long, so Substring(13) leaves the trailing number.
			// "Boosterbutton3" buys booster index 2.
			int indx = int.Parse(gameObject.name.Substring(13));
			if(Buyboardpage.obj){
				Buyboardpage.obj.Purchasebooster(indx-1);
			}
		}
		if(gameObject.name == "Collect"){
			BackNavController.BackNavigationCheck();
		}
		
	}
	/// <summary>
	/// Closes the buy board with true and hides the booster purchase confirmation. Each step is
	/// skipped when its panel does not exist.
	/// </summary>
	void Hidebuyboardpage()
	{
		if(Buyboardpage.obj)
		{
			Buyboardpage.obj.Close (true);
		}
		if(BoosterStrip.obj)
		{
			BoosterStrip.obj.HidePurchaseConform ();
		}
	}
	/// <summary>
	/// Closes the level target board. It re-enables level-controller input, shows the pieces again,
	/// clears the icon-clicked and showing flags, and leaves challenge mode.
	/// </summary>
	public void targetClose()
	{
		if(SliderControlHorizontal.mee)
		{
			SliderControlHorizontal.mee.HideMe();
		}
		LController.isEnabled = true;
		LController.obj.ShowPieces();
		RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			TargetBoard.LevelIconClicked = false;
			LController.ChallengeMode = false;
			TargetBoard.obj.HideTarget ();
			LoadThisLevel.isShowing = false;
		
	}

	/// <summary>
	/// Reverses the "More_gm" branch: it hides the page, re-enables input and clears isShowing.
	/// RandomImager is called on the way out.
	/// </summary>
	public void hideNewMoreFun() {
		NewMoreFun.mee.OpenPage.SetActive(false);
		LController.isEnabled = true;
		NewMoreFun.mee.RandomImager ();
		NewMoreFun.isShowing = false;
		Debug.Log (" hide moregames.. ");
	}

	/// <summary>
	/// Hides the booster panel and clears its isShowing flag. The click sound plays here, so the
	/// "BPClose" branch plays it twice.
	/// </summary>
	public void hideBoosterPanel() {
		RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
		BoosterPanel.obj.HidePanel (false, false);
		BoosterPanel.isShowing = false;
	}
	
	/// <summary>
	/// Goes back to level selection using the pattern shared by every scene change here: fade on,
	/// store the async operation in AsyncLevelLoadingAnim.LoadingAsyncLevel, then show the loader
	/// if gameConfigs.mee exists.
	/// </summary>
	public void gotoLevelSelection()
	{
		RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
		if(SliderControlHorizontal.mee)
		{
			SliderControlHorizontal.mee.HideMe();
		}
		if(FadeImage.Instance){FadeImage.Instance.SetFade(true);}
		AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("LevelSelection");
		if(gameConfigs.mee)
		{
			gameConfigs.mee.showAsyncLoader();
		}
	}
	
	/// <summary>
	/// The optional flag is passed straight to ShowExitButtons; callers in this class use the
	/// default, true.
	/// </summary>
	public void openIngameExitButtons(bool animNeeded=true)
	{
		PopUpNavigator.obj.ShowExitButtons(animNeeded);
		Debug.Log(" now gamePaused "+GameManager.gamePaused);
	}
	
	/// <summary>
	/// Static, so other code can call it without a button instance. It loads level selection and,
	/// if share-on-Next is ticked, shares the completed level.
	/// </summary>
	public static void AfterNextButtonClick()
	{
		AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("LevelSelection");
		if(gameConfigs.mee)
		{
			gameConfigs.mee.showAsyncLoader();
		}
		if(LcAnim.Obj.shareOnNextBtn)
		{
			if(FB.IsLoggedIn){
				FBMainMenu.Instance.ShareLevelComplete ();
			}else{
				// When not logged in, the share request is recorded in IsShareOnLoggedIn before
				// the Facebook login starts.
				FBMainMenu.IsShareOnLoggedIn = true;
				FBMainMenu.Instance.LoginEventHandler();
			}
		}
	}

	/// <summary>
	/// Restores the video button after the 20-second cooldown.
	/// </summary>
	private IEnumerator enabledVideobtn()
	{
		yield return new WaitForSeconds(20);
		// The Unity truth test also catches a button destroyed by a scene change during the wait,
		// so the coroutine does not touch a dead object.
		if(VideoBTn != null && VideoBTn)
		{
		VideoBTn.GetComponent<BoxCollider>().enabled = true;
		iTween.FadeTo(VideoBTn,1f,1f);
		}
	}
	
	
	/// <summary>
	/// Nothing happens on press; actions run only on release.
	/// </summary>
	void OnMouseDown(){
	}

	void OnMouseUp() {
		// The 0.2-second delay lets the release finish before the handler runs. Several releases
		// within that time each queue their own AfterClick.
		Invoke ("AfterClick",0.2f);
	}
	
	/// <summary>
	/// Clears all three booster selections before a retry reloads InGame, so boosters picked for
	/// the failed attempt are not applied again.
	/// </summary>
	public void ResetValues()
	{
		StoreManager.isBooster1_selected=0;
		StoreManager.isBooster2_selected=0;
		StoreManager.isBooster3_selected=0;
	}

	/// <summary>
	/// Zeroes the per-level progress counters on currentLevelVo, gives two-element arrays for the
	/// treasure counts, and clears the free-switch power and the selected power.
	/// </summary>
	public void Resettarget()
		{
		BalaLevelParserXML.currentLevelVo.treasuresCount = new int[2];
		BalaLevelParserXML.currentLevelVo.treasuresonStage= new int[2];
		BalaLevelParserXML.currentLevelVo.score = 0;
		BalaLevelParserXML.currentLevelVo.timebase = 0;
		BalaLevelParserXML.currentLevelVo.FrozenCount = 0;
		BalaLevelParserXML.currentLevelVo.lockCount = 0;
		BalaLevelParserXML.currentLevelVo.ShaddedpanelCount = 0;
		BalaLevelParserXML.currentLevelVo.rockCount = 0;
		BalaLevelParserXML.currentLevelVo.BearCount = 0;
		BalaLevelParserXML.currentLevelVo.showhelp = 0;
		ExtraPack.Switchfreely = false;
		Extrapack_btns.selectedPowerIs = "";
		// The move count is reset to 200, not to zero.
		BalaLevelParserXML.currentLevelVo.moves = 200;
		BalaLevelParserXML.currentLevelVo.isGlassToBreak = false;
		BalaLevelParserXML.currentLevelVo.starsScoreNumber = 0;
		BalaLevelParserXML.currentLevelVo.starsGained = 0;
		BalaLevelParserXML.currentLevelVo.ChocolateCount = 0;
	}	
	/// <summary>
	/// Closes the purchase popup. If it was opened to continue a game, the continue flag is cleared
	/// and back navigation is updated.
	/// </summary>
	public void PUR_FUN_CLOSE()
	{
		RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
		PopUpNavigator.obj.HidePurchases ();
		
		if(PopUpNavigator.isContinuedGame)
		{
			print(" tom PUR_Close..");
			PopUpNavigator.isContinuedGame = false;
			BackNavController.BackNavigationCheck();
		}
	}
	/// <summary>
	/// Static. Which store page is closed depends on the scene: in LevelSelection it is the target
	/// board's store, and anywhere else it is the popup navigator's purchases, if that navigator
	/// exists.
	/// </summary>
	public static void LS_PUR_CLOSE()
	{
		if(Application.loadedLevelName=="LevelSelection"){
			RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
			TargetBoard.obj.HideStorepage ();
		}
		else if(PopUpNavigator.obj)
		{
			PopUpNavigator.obj.HidePurchases();
		}
	}
	/// <summary>
	/// Same as PUR_FUN_CLOSE but static, and it clears the continue flag without updating back
	/// navigation.
	/// </summary>
	public static void PUR_CLOSE_FUN()
	{
		RPlayer.obj.PlaySource5Clip(tpType.godfather, 1000);
		PopUpNavigator.obj.HidePurchases ();
		
		if(PopUpNavigator.isContinuedGame)
		{
			print(" tom PUR_Close..");
			PopUpNavigator.isContinuedGame = false;
			
		}
	}
}

/*
 * Drives the in-game popups (level complete, level fail, out of moves, out of time, purchase
 * store, skip level and achievement) by toggling their GameObjects and a shared black backdrop,
 * and keeps the sound and music toggles in step with saved settings. Awake publishes the instance
 * through the static obj, clears most popup flags and starts a once-a-second check that slides the
 * settings button in once play is unpaused. The level-complete, level-fail, no-moves, no-time and
 * purchase Show methods push their own method name into a two-entry history, so ShowPrevPopup can
 * reopen the earlier popup by name. The static flags are read by OnApplicationPause, which will
 * not pause while a popup is up, and by checkBackButton, which closes the topmost popup.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopUpNavigator : MonoBehaviour {

    /// <summary>
    /// Name of the popup shown before prevPop1. ShowPrevPopup passes it to Invoke, so it must equal
    /// a method name on this component.
    /// </summary>
    private static string prevPop2;
    public string end = "*****(NoMoves_popup)";
    public string end4 = "*****(NoTImes_popup)";
    public string end2 = "************(LF)";
    public string end3 = "************(PURCHASES)";
    public string end5 = "************(SKIP LEVEL)";
    private static string prevPop1 = null;
    /// <summary>
    /// Set in Awake to the most recently awakened instance; OnApplicationPause reads OnExit through
    /// it.
    /// </summary>
    public static PopUpNavigator obj;

    public GameObject blackbg, Nomovespopup, totalcoins, popupbg, endgame, keepPlaying, Notimepopup;
    public GameObject TotCoins;

    public GameObject Bg, Quit, keepPlay;
    public GameObject LevelFailBg, LEVELNO, LF_Close, LF_Char, Replay_button, Facebook;
    public GameObject PUR_Close, purchase_store_bg, sound_on, sound_off, music_on, music_off, Exit, soundBtn, musicBtn, resumeBtn;
    public GameObject Levelcomplete;
    public GameObject SkipLevelBg;
    public GameObject AchBg;
    public GameObject loadingFrndsTxt;
    public GameObject[] PlayAreaObjects;
    public AudioPlayer ap;
    [HideInInspector]
    public bool OnExit;
    /// <summary>
    /// Set back to 0 when a level is completed.
    /// </summary>
    public static int LevelfaiCount;
    /// <summary>
    /// Static, so they outlive this component. Except isContinuedGame, Awake clears them, the
    /// matching Show method sets them, and OnApplicationPause and checkBackButton read them.
    /// </summary>
    public static bool isContinuedGame,isLevelFailed,isLevelCompleted,isNoMovesShowing,isNoTimeShowing,isShowingPurchasePage;

    private void Awake()
    {
        // Dereferences languageSetup.langObj and TargetBoard.obj, so both must be set before this
        // Awake runs.
        LEVELNO.GetComponent<TextMesh>().text = languageSetup.langObj.getNsetText("level") + " " + TargetBoard.obj.LevelNo;
        ap = GameObject.Find("GameManagerPanel").GetComponent<AudioPlayer>();
        obj = this;

        // Shows the saved coin total in the scene object named messageTxt.
        GameObject.Find("messageTxt").GetComponent<TextMesh>().text = PlayerPrefs.GetInt(StoreManager.KEY_COINS).ToString();
        // Runs after ap is found, because SoundOff and MusicOff write to ap.
        setSounds();

        Levelcomplete.SetActive(false);

        isShowingPurchasePage = false;
        isLevelFailed = false;
        isLevelCompleted = false;
        isNoMovesShowing = false;
        isNoTimeShowing = false;
        // Slides the settings button to hideVal. ShowSettingsBtn first runs after 1 second and
        // repeats each second until it finds play unpaused.
        HideSettingsBtn(true);

        InvokeRepeating("ShowSettingsBtn", 1f, 1f);
    }

    public GameObject settingsBtn;
    /// <summary>
    /// Local x the settings button slides to when hidden; ShowSettingsBtn slides it to -3.04
    /// instead.
    /// </summary>
    private float hideVal = -6f;
    void OnApplicationPause()
    {
        // Returns without pausing if an exit menu, any popup, help, game over, a state other than
        // Playing or an existing pause is already in effect.
        if (obj.OnExit || isLevelFailed || isLevelCompleted || WinningConditions.obj.isGameOver || TargetBoard.IsHelpShowing || isShowingPurchasePage || isNoMovesShowing || isNoTimeShowing || (JMFUtils.gm.gameState != GameManager.GameState.Playing) || (GameManager.gamePaused))
            return;
        if (SceneManager.GetActiveScene().name == "InGame")
        {
            GameManager.gamePaused = true;
        }
        // Opens the in-game exit buttons whenever that handler exists, even outside the InGame
        // scene, where the pause flag is not set.
        if (onMouseDownFun.obj)
            onMouseDownFun.obj.openIngameExitButtons(false);
    }

    void Start()
    {
        // Empties the popup history, so ShowPrevPopup does nothing until two recorded popups have
        // been shown.
        prevPop1 = string.Empty;
        prevPop2 = string.Empty;
        OnExit = false;
    }

    /// <summary>
    /// Reloads the saved switches and applies only the off states; a saved on state leaves the
    /// scene's current setup as it is.
    /// </summary>
    public void setSounds()
    {
        SETTINGUTILS.GetSaved_SoundStatus();
        if(SETTINGUTILS.sound) {}
        else { this.SoundOff(); }

        SETTINGUTILS.GetSaved_MusicStatus();
        if (SETTINGUTILS.music) { }
        else { this.MusicOff(); }
    }

    /// <summary>
    /// Toggle graphics, the AudioPlayer flag, the saved setting and RPlayer are all updated
    /// together; SoundOff does the same in reverse.
    /// </summary>
    public void SoundOn()
    {
        sound_on.SetActive(true);
        sound_off.SetActive(false);
        ap.enableSoundFX = true;

        SETTINGUTILS.sound = true;
        SETTINGUTILS.saveSoundKey();
        RPlayer.obj.EnableSounds();
    }
    public void SoundOff()
    {
        sound_on.SetActive(false);
        sound_off.SetActive(true);
        ap.enableSoundFX = false;

        SETTINGUTILS.sound = false;
        SETTINGUTILS.saveSoundKey();

        RPlayer.obj.DisableSounds();
    }
    public void MusicOn()
    {
        // Background music playback starts before the flag is set, and MusicOff pauses it after
        // disabling RPlayer's music.
        ap.bgmPlayer.Play();
        ap.enableMusic = true;

        music_on.SetActive(true);
        music_off.SetActive(false);

        SETTINGUTILS.music = true;
        SETTINGUTILS.saveMusicKey();
        RPlayer.obj.EnableMusic();
    }
    public void MusicOff()
    {
        music_on.SetActive(false);
        music_off.SetActive(true);

        SETTINGUTILS.music = false;
        SETTINGUTILS.saveMusicKey();

        RPlayer.obj.DisableMusic();
        ap.bgmPlayer.Pause();
        ap.enableMusic = false;

    }

    public void ShowPrevPopup()
    {
        // Runs only when there is an earlier popup and it differs from the current one. Example:
        // after ShowPurchasePage and then ShowLevelFail, prevPop2 is "ShowPurchasePage", which is
        // invoked at once and itself shifts the history again.
        if (!string.IsNullOrEmpty(prevPop2) && prevPop2 != prevPop1)
        {
			print("quarebex:=" + prevPop1 + ":=prev popup shp:="+prevPop2);
            HideAllPages();
            blackbg.gameObject.SetActive(true);
            Invoke(prevPop2, 0f);
        }
    }

    public void ShowExitButtons(bool needTween = true)
    {
        print("Hide Exit butonn.......quarebex" + OnExit + " needtween " + needTween);
        // When OnExit is false the backdrop is shown; when it is true the backdrop is hidden.
        // needTween is passed straight to ShowSettingPage in both cases.
        if (!OnExit)
        {
            blackbg.gameObject.SetActive(true);
            if (needTween)
            {
                IngameSettings.obj.ShowSettingPage(true);
            }
            else
            {
                IngameSettings.obj.ShowSettingPage(false);
            }
        }
        else if (OnExit)
        {
            blackbg.gameObject.SetActive(false);
            if (needTween)
            {
                IngameSettings.obj.ShowSettingPage(true);
            }
            else
            {
                IngameSettings.obj.ShowSettingPage(false);
            }
        }
    }

    public void ShowLeveComplete()
    {
        // Clears the treasure arrows before the completion popup appears.
        foreach (GameObject treasureArrow in WinningConditions.obj.TreasureArrows)
        {
            Destroy(treasureArrow);
        }
        string sb = string.Empty;  
        // Stars are not saved in challenge mode nor for on-demand levels.
        if (!LController.ChallengeMode && !TargetBoard.isOnDemandLevel)
        {
            // Stars are saved as one digit per level in a single string, indexed by currentLevel -
            // 1. A bar of 60 or more writes 3; a bar above 35 raises the digit to at least 2;
            // otherwise it is raised to at least 1, and neither lower branch reduces a saved
            // digit. Example: bar 40 on level 5 with "31000" saved gives "31002".
            if (bar.barDisplay >= 60f)    
            {
                char[] cArray = PlayerPrefs.GetString(StoreManager.levelstarsStr).ToCharArray();
                cArray[MironoLevelParserXML.currentLevel - 1] = '3';
                sb = string.Empty;
                // Joins the characters back into one string before saving.
                for (int i = 0; i < cArray.Length; i++)
                {
                    sb += cArray[i];
                }
                PlayerPrefs.SetString(StoreManager.levelstarsStr, sb);
            }
            else if (bar.barDisplay > 35f)
            {
                char[] cArray = PlayerPrefs.GetString(StoreManager.levelstarsStr).ToCharArray();
                // int.Parse throws if the stored character is not a digit, and the index throws if
                // the string is shorter than the level number.
                int value = int.Parse(cArray[MironoLevelParserXML.currentLevel - 1].ToString());
                if (value < 2)
                    cArray[MironoLevelParserXML.currentLevel - 1] = '2';
                sb = string.Empty;
                for (int i = 0; i < cArray.Length; i++)
                {
                    sb += cArray[i];
                }
                PlayerPrefs.SetString(StoreManager.levelstarsStr, sb);
            }
            else
            {
                char[] cArray = PlayerPrefs.GetString(StoreManager.levelstarsStr).ToCharArray();
                int value = int.Parse(cArray[MironoLevelParserXML.currentLevel - 1].ToString());
                if (value < 1)
                    cArray[MironoLevelParserXML.currentLevel - 1] = '1';
                sb = string.Empty;
                for (int i = 0; i < cArray.Length; i++)
                {
                    sb += cArray[i];
                }
                PlayerPrefs.SetString(StoreManager.levelstarsStr, sb);
            }

        }

        // The won level's score is the player's; it is saved as "level<n>" when it beats the best read at TR_Play
        // (logged in only), and the friends' scores of the level are loaded as on a level fail.
        SliderControlHorizontal.CurrentPlayerLevelScore = WinningConditions.obj.score;
        if (FB.IsLoggedIn && InitializeParseUser.mee && SliderControlHorizontal.CurrentPlayerLevelScore > SliderControlHorizontal.CurrentPlayerLevelBestScore)
            InitializeParseUser.mee.saveUserDataToParse("level" + MironoLevelParserXML.currentLevel, SliderControlHorizontal.CurrentPlayerLevelScore);
        // Resets the score scroller position before the level's scores are fetched; ShowLevelFail
        // does the same.
        if(parseScoreLoaderScript.obj)
        {
            SliderControlHorizontal.ScoreScrollerY = -3f;
            parseScoreLoaderScript.obj.getAllScoresFromParse(TargetBoard.obj.LevelNo);
        }

        // Shifts the history so the popup shown before this one can be restored.
        prevPop2 = prevPop1;
        prevPop1 = "ShowLeveComplete";
        // HideAllPages unpauses and hides the backdrop, so the completion page is shown with no
        // backdrop and play unpaused.
        HideAllPages();
        Levelcomplete.SetActive(true);
        LevelfaiCount = 0;

        isLevelCompleted = true;
    }

    public void ShowLevelFail()
    {
        // The fade and shuffle animation are reset so neither stays over the fail panel.
        if (FadeImage.Instance)
        {
            FadeImage.Instance.SetFade(false);
        }
        ShuffleAnimation.Instance.Reset();

        prevPop2 = prevPop1;
        prevPop1 = "ShowLevelFail";
        HideAllPages();
        blackbg.gameObject.SetActive(true);
        Debug.Log("is Skip Open >>>>>>>>>>>>>>>> " + SkipLevelBg.activeSelf);
        LevelFailBg.transform.gameObject.SetActive(true);

        #region NoThanksAnimComponents
        // Stops any running slide on the settings button, then moves it and the first play-area
        // object down 10 units at once, while the second one slides to y -10 over 0.6 seconds.
        // ShowSkipLevelBoard uses the same steps.
        iTween.Stop(settingsBtn);
        Vector3 inValue = settingsBtn.transform.position;
        inValue.y -= 10f;
        settingsBtn.transform.position = inValue;

        inValue = PlayAreaObjects[0].transform.position;
        inValue.y -= 10f;
        PlayAreaObjects[0].transform.position = inValue;

        iTween.MoveTo(PlayAreaObjects[1], iTween.Hash("y", -10, "time", 0.6f, "delay", 0f, "easetype", iTween.EaseType.linear));
        #endregion

        // Every level fail costs one life.
        CountTimer.Instance.DecreaseLive();

        if(parseScoreLoaderScript.obj)
        {
            SliderControlHorizontal.ScoreScrollerY = -3f;
            parseScoreLoaderScript.obj.getAllScoresFromParse(TargetBoard.obj.LevelNo);
        }


        // Pauses again after HideAllPages unpaused it.
        GameManager.gamePaused = true;

        // The ad runs 0.3 seconds before gameConfigs.LfAdDelay; delayAdLF then schedules the fail
        // analytics 2 seconds later.
        Invoke("delayAdLF",(gameConfigs.LfAdDelay-0.3f));

        isLevelFailed = true;
    }

    public void HideLevelFail()
    {
        blackbg.gameObject.SetActive(false);

        isLevelFailed = false;
    }

    void delayAdLF()
    {
        Advertisement.Show();

        Debug.Log("Levelfail RunActions Called....");

        Invoke("delayAnalytics", 2f);
    }

    void delayAnalytics()
    {
        // Counts the fail under "L<n>" for normal levels or "LOD<n>" for on-demand levels. Only
        // normal levels also add to the local LALF count and push it as a tag. Example: failing
        // level 12 increments "L12" and raises LALF by one.
        if (!TargetBoard.isOnDemandLevel)
        {
            if (GameConfigs2015.myLFs != null)
            {
                GameConfigs2015.myLFs.Increment("L" + MironoLevelParserXML.currentLevel);
                GameConfigs2015.myLFs.SaveAsync();
            }
            PlayerPrefs.SetInt("LALF", PlayerPrefs.GetInt("LALF", 0) + 1);
            PushNotificator.setPushTag("LALF", PlayerPrefs.GetInt("LALF", 0).ToString());
        }
        else
        {
            if (GameConfigs2015.myLFs != null)
            {
                GameConfigs2015.myLFs.Increment("LOD" + MironoLevelParserXML.currentLevel);
                GameConfigs2015.myLFs.SaveAsync();
            }
        }
    }

    public void showNoTimePop()
    {
        // Opens only while WinningConditions reports being out of moves and time; otherwise only
        // the backdrop is hidden.
        if (WinningConditions.isoutofMovesAndTime)
        {
            HideAllPages();
            print("quarebex totalcoins:=" + StoreManager.SHOWCOINS());
            // Refreshes the coin total shown on the popup before it opens.
            TotCoins.GetComponent<TextMesh>().text = StoreManager.SHOWCOINS().ToString();

            prevPop2 = prevPop1;
            prevPop1 = "showNoTimePop";
            Notimepopup.SetActive(true);
            blackbg.gameObject.SetActive(true);
            print(" quarebex show notime popup..");
            isNoTimeShowing = true;
            
        }
        else
        {
            blackbg.gameObject.SetActive(false);
        }
    }

    public void hideNoTimePop()
    {
        // Closes the out-of-time page when one exists.
        if(Outoftimepage.obj)
           Outoftimepage.obj.Close(true);

        blackbg.gameObject.SetActive(false);
        isNoTimeShowing = false;
    }

    public void showNoMovesPop()
    {
        Debug.Log(WinningConditions.isoutofMovesAndTime + ":=isgameover");
        if (WinningConditions.isoutofMovesAndTime)
        {
            HideAllPages();
            totalcoins.GetComponent<TextMesh>().text = StoreManager.SHOWCOINS().ToString();

            prevPop2 = prevPop1;
            prevPop1 = "showNoMovesPop";
            Nomovespopup.SetActive(true);
            blackbg.gameObject.SetActive(true);
            print(" quarebex showNoMovesPop..");
            isNoMovesShowing = true;
        }
        else
        {
            blackbg.gameObject.SetActive(false);
        }
    }

    public void hideNoMovesPop()
    {
        // Also closes the out-of-time page and clears isNoTimeShowing, so one call dismisses
        // either popup.
        hideNoTimePop();
        blackbg.gameObject.SetActive(false);
        isNoMovesShowing = false;

        if(Outofmovespage.obj)
        Outofmovespage.obj.Close(true);
    }

    public void ShowSkipLevelBoard()
    {
        // Unlike the other popups, this one is not recorded in the history and leaves the backdrop
        // as it is.
        SkipLevelBg.SetActive(true);
        if (FadeImage.Instance)
        {
            FadeImage.Instance.SetFade(false);
        }
        ShuffleAnimation.Instance.Reset();

        #region NoThanksAnimComponents
        iTween.Stop(settingsBtn);
        Vector3 inValue = settingsBtn.transform.position;
        inValue.y -= 10f;
        settingsBtn.transform.position = inValue;

        inValue = PlayAreaObjects[0].transform.position;
        inValue.y -= 10f;
        PlayAreaObjects[0].transform.position = inValue;

        iTween.MoveTo(PlayAreaObjects[1], iTween.Hash("y", -10, "time", 0.6f, "delay", 0f, "easetype", iTween.EaseType.linear));
        #endregion

        GameManager.gamePaused = true;
    }

    public void HideSkipLevelBoard()
    {
        // Closing is left to BackNavController's back-navigation check.
        BackNavController.BackNavigationCheck();
    }

    public void ShowAchUnlock()
    {
        AchBg.SetActive(true);
    }

    public void HideAchUnlock()
    {
        // Closing runs through Ach_unlock's own backClose when that component is present;
        // otherwise nothing happens.
        if (AchBg.GetComponent<Ach_unlock>())
        {
            AchBg.GetComponent<Ach_unlock>().backClose();
        }
    }

    /// <summary>
    /// Dismisses the no-moves and no-time popups, then ends the game with extraMoves;
    /// checkBackButton passes 0.
    /// </summary>
    public void OkClicked(int extraMoves = 0)
    {
        print("END GAME POPUP");
        hideNoMovesPop();
        WinningConditions.obj.GAMEOVER(extraMoves);
    }

    public void KeepPlayingClicked()
    {
        WinningConditions.obj.GAMECONTINUE();
        // Cancels the out-of-moves page's pending Shownow call; Outofmovespage.obj must exist
        // here.
        Outofmovespage.obj.CancelInvoke("Shownow");
        print("KEEP PLAAYY");
    }

    public void TimekeepPlayin()
    {
        WinningConditions.obj.TIME_GAMECONTINUE();
        // Cancels the out-of-time page's pending Shownow call; Outoftimepage.obj must exist here.
        Outoftimepage.obj.CancelInvoke("Shownow");
    }

    public void ShowPurchasePage()
    {
        prevPop2 = prevPop1;
        prevPop1 = "ShowPurchasePage";
        HideAllPages();

        blackbg.gameObject.SetActive(true);
        purchase_store_bg.SetActive(true);

        Debug.Log(purchase_store_bg.activeSelf);
        GameManager.gamePaused = true;
        // Pauses once more after 0.6 seconds unless HidePurchases cancels it first.
        Invoke("StopGame", 0.6f);
        isShowingPurchasePage = true;

    }

    void StopGame()
    {
        GameManager.gamePaused = true;
        Debug.Log("Game Has Stoped...Quarebex");
        Debug.Log(purchase_store_bg.activeSelf);
    }

    public void HidePurchases()
    {
        // Cancels a pending StopGame so it cannot pause play again after the store closes.
        CancelInvoke("StopGame");
        GameManager.gamePaused = false;
        blackbg.gameObject.SetActive(false);
        isShowingPurchasePage = false;

        if(StorePageAnim.obj)
        StorePageAnim.obj.Close(true);

        // Half a second after the store closes, checks whether a booster confirmation should be
        // shown.
        Invoke("Checkboosterpurchse", 0.5f);
    }

    void Checkboosterpurchse()
    {
        if (BoosterStrip.obj)
        {
            // Reopens the booster purchase confirmation for Buyboardpage.Previousindex only when
            // the navigation trail contains "BuyBoardNew".
            if (BackNavController.pageNavigationStr.Contains("BuyBoardNew"))
            {
                BoosterStrip.obj.ShowPurchaseConform(Buyboardpage.Previousindex);
            }
        }
    }

    public void ShowBoosterPopUp()
    {
        print("show booster popup");
    }

    /// <summary>
    /// Unpauses play and hides the backdrop; callers that need a pause set it again after this
    /// call.
    /// </summary>
    void HideAllPages()
    {
        GameManager.gamePaused = false;
        blackbg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles a back press for the topmost popup, checked in this order: purchase, skip level, no
    /// moves, no time, level fail, LcAnim's own check, then level complete. Returns true when a
    /// popup took the press and false when none did.
    /// </summary>
    public bool checkBackButton()
    {
        Debug.Log("popupNavigator.. checkBackButton");
        if (isShowingPurchasePage)
        {
            onMouseDownFun.obj.PUR_FUN_CLOSE();
            return true;
        }
        else if (SkipLevelBg.activeSelf)
        {
            HideSkipLevelBoard();
            return true;
        }
        else if (isNoMovesShowing)
        {
            OkClicked(0);
            return true;
        }
        else if (isNoTimeShowing)
        {
            OkClicked(0);
            return true;
        }
        else if (isLevelFailed)
        {
            onMouseDownFun.obj.gotoLevelSelection();
            return true;
        }
        else if (LcAnim.Obj && LcAnim.Obj.checkBackButton())
        {
            return true;
        }
        else if (isLevelCompleted)
        {
            onMouseDownFun.obj.gotoLevelSelection();
            return true;
        }

        return false;
    }

    public void ShowSettingsBtn()
    {
        // While play is paused, nothing happens and the repeating call tries again a second later.
        if (!GameManager.gamePaused)
        {
            // Slides the button to local x -3.04 over 1 second, then stops the repeating check.
            iTween.MoveTo(settingsBtn, iTween.Hash("x", -3.04f, "time", 1, "isLocal", true));
            CancelInvoke("ShowSettingsBtn");
        }
    }

    public void HideSettingsBtn(bool need)
    {
        if (need)
        {
            // Slides the button to hideVal over 1 second; passing false leaves it where it is.
            iTween.MoveTo(settingsBtn, iTween.Hash("x", hideVal, "time", 1, "isLocal", true));
        }
    }
}

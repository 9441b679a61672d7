using UnityEngine;

/// <summary>
/// The level map's pages and header: the level's target board (with the pre-level boosters), the
/// store, lives, free lives, challenge and discount pages, the black backdrop, and the settings
/// toggles (sound, music, notifications, hints). Pages open on SetActive(true) and close
/// through their PageAnimationBase.
/// </summary>
public class TargetBoard : MonoBehaviour
{
	public static TargetBoard obj;
	public static bool DIscountShowing, fromPush, IsHelpShowing, isOnDemandLevel, LevelIconClicked;
	public static MironoLevelParserXML.LevelVo PregameValues;

	public int LevelNo;
	public TargetPage LS_TargetBoard;
	public TextMesh LevelText;
	public GameObject BlackImage, loadingFrndsTxt;
	public GameObject Booster1_plustext, Booster2_plustext, Booster3_plustext;
	public GameObject BS_PlusImg1, BS_PlusImg2, BS_PlusImg3;
	public GameObject StorePage, FreeLivesPage, ChallengePage, DiscountPage;
	public GameObject StoreBtn, SettingBtn;
	public GameObject sound_on, sound_off, music_on, music_off, notific_on, notific_off, hints_on, hints_off;

	void Awake()
	{
		obj = this;
		LevelNo = MironoLevelParserXML.currentLevel;
	}

	void Start()
	{
		// A pushed on-demand level opens its target at once.
		if (fromPush && isOnDemandLevel)
		{
			fromPush = false;
			ShowElements(MironoLevelParserXML.currentLevel);
		}
		if (GameConfigs2015.mee.DiscountPush && DiscountPage)
		{
			GameConfigs2015.mee.DiscountPush = false;
			DIscountShowing = true;
			ShowBlackImage();
			DiscountPage.SetActive(true);
		}
		if (GameConfigs2015.mee.GotUnlimitedLives)
		{
			GameConfigs2015.mee.GotUnlimitedLives = false;
			Ingamealert.Showalertpage("Unlimited lives", string.Empty);
		}
		// An opened reward push gives its coins once and shows its heading and text.
		if (PushNotificator.isPushReward)
		{
			PushNotificator.isPushReward = false;
			StoreManager.AddCoins(PushNotificator.PushCoins, false);
			Ingamealert.Showalertpage(PushNotificator.PushDesc, PushNotificator.PushHeading);
		}
	}

	static void Act(GameObject go, bool on)
	{
		if (go)
			go.SetActive(on);
	}

	/// <summary>
	/// Called before a replay: the next level start shows no help yet.
	/// </summary>
	public static void Resettarget()
	{
		IsHelpShowing = false;
	}

	public void ShowBlackImage()
	{
		Act(BlackImage, true);
	}

	public void HideBlackImage()
	{
		Act(BlackImage, false);
	}

	/// <summary>
	/// Loads the level and shows its target board with the saved pre-level boosters (the second
	/// button holds booster 3, the third booster 2, as BoosterPanel sells them).
	/// </summary>
	public void ShowElements(int level)
	{
		MironoLevelParserXML.LoadLevel(level);
		LevelNo = level;
		LoadThisLevel.lvlnum = level;
		LoadThisLevel.isShowing = true;
		if (LevelText && languageSetup.langObj)
			LevelText.text = languageSetup.langObj.getNsetText("level") + " " + level;
		ShowBooster(Booster1_plustext, BS_PlusImg1, StoreManager.GET_BOOSTER1_SAVED());
		ShowBooster(Booster2_plustext, BS_PlusImg2, StoreManager.GET_BOOSTER3_SAVED());
		ShowBooster(Booster3_plustext, BS_PlusImg3, StoreManager.GET_BOOSTER2_SAVED());
		ShowBlackImage();
		LController.isEnabled = false;
		LS_TargetBoard.gameObject.SetActive(true);
	}

	static void ShowBooster(GameObject countText, GameObject plusImg, int count)
	{
		Act(plusImg, count <= 0);
		Act(countText, count > 0);
		if (countText && count > 0)
			countText.GetComponent<TextMesh>().text = count.ToString();
	}

	public void HideTarget()
	{
		if (LS_TargetBoard.gameObject.activeSelf)
			LS_TargetBoard.HidePageAnimation();
		LoadThisLevel.isShowing = false;
		HideBlackImage();
	}

	/// <summary>
	/// Slides the target board away for the booster panel; it comes back on SetActive(true).
	/// </summary>
	public void MoveTarget()
	{
		if (LS_TargetBoard.gameObject.activeSelf)
			LS_TargetBoard.Close(false);
	}

	public void ShowStorepage()
	{
		LController.isEnabled = false;
		ShowBlackImage();
		StorePage.SetActive(true);
	}

	public void HideStorepage()
	{
		if (StorePageAnim.obj)
			StorePageAnim.obj.Close(true);
		HideBlackImage();
		LController.isEnabled = true;
	}

	public void ShowLifespage()
	{
		if (Buttonlives.obj)
			Buttonlives.obj.ShowLifepage();
	}

	public void HideFreeLivesPage()
	{
		Act(FreeLivesPage, false);
		HideBlackImage();
		LController.isEnabled = true;
	}

	public void HideChallengeMode()
	{
		Act(ChallengePage, false);
	}

	public void HideDiscount()
	{
		DIscountShowing = false;
		if (DiscountPage && DiscountPage.activeSelf)
			DiscountPage.GetComponent<RandomDisc>().Close(true);
		HideBlackImage();
	}

	/// <summary>
	/// An opening page keeps only the header buttons it needs.
	/// </summary>
	public void HideHeader(bool needStoreBtn, bool needSettingBtn)
	{
		Act(StoreBtn, needStoreBtn);
		Act(SettingBtn, needSettingBtn);
	}

	public void ShowHeader()
	{
		Act(StoreBtn, true);
		Act(SettingBtn, true);
	}

	/// <summary>
	/// The back key closes the store or the free lives page; false when neither is open.
	/// </summary>
	public bool checkBackButton()
	{
		if (StorePage && StorePage.activeSelf)
		{
			HideStorepage();
			return true;
		}
		if (FreeLivesPage && FreeLivesPage.activeSelf)
		{
			HideFreeLivesPage();
			return true;
		}
		return false;
	}

	static void Toggle(GameObject on, GameObject off, bool state)
	{
		Act(on, state);
		Act(off, !state);
	}

	public void setSounds()
	{
		SETTINGUTILS.GetSaved_SoundStatus();
		SETTINGUTILS.GetSaved_MusicStatus();
		Toggle(sound_on, sound_off, SETTINGUTILS.sound);
		Toggle(music_on, music_off, SETTINGUTILS.music);
	}

	public void SoundOn()
	{
		SetSound(true);
		if (RPlayer.obj)
			RPlayer.obj.EnableSounds();
	}

	public void SoundOff()
	{
		SetSound(false);
		if (RPlayer.obj)
			RPlayer.obj.DisableSounds();
	}

	void SetSound(bool on)
	{
		SETTINGUTILS.sound = on;
		SETTINGUTILS.saveSoundKey();
		Toggle(sound_on, sound_off, on);
	}

	public void MusicOn()
	{
		SetMusic(true);
		if (RPlayer.obj)
			RPlayer.obj.EnableMusic();
	}

	public void MusicOff()
	{
		SetMusic(false);
		if (RPlayer.obj)
			RPlayer.obj.DisableMusic();
	}

	void SetMusic(bool on)
	{
		SETTINGUTILS.music = on;
		SETTINGUTILS.saveMusicKey();
		Toggle(music_on, music_off, on);
	}

	/// <summary>
	/// Notifications and hints are on unless the player turned them off ("Notifications", "Hints").
	/// </summary>
	public bool GetSaved_Notificationtatus()
	{
		return PlayerPrefs.GetInt("Notifications", 1) == 1;
	}

	public void SetHintAndNotification()
	{
		Toggle(notific_on, notific_off, GetSaved_Notificationtatus());
		Toggle(hints_on, hints_off, PlayerPrefs.GetInt("Hints", 1) == 1);
	}

	public void Notific_On()
	{
		PlayerPrefs.SetInt("Notifications", 1);
		SetHintAndNotification();
	}

	public void Notific_Off()
	{
		PlayerPrefs.SetInt("Notifications", 0);
		SetHintAndNotification();
	}

	public void HintOn()
	{
		PlayerPrefs.SetInt("Hints", 1);
		SetHintAndNotification();
	}

	public void HintsOff()
	{
		PlayerPrefs.SetInt("Hints", 0);
		SetHintAndNotification();
	}
}

// The end of a level (out of moves or time, level fail, skip, quit) and level complete.
using System.Collections.Generic;
using Parse;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelEndTests : SceneTest
{
	PopUpNavigator pn;
	WinningConditions wc;
	/// <summary>
	/// Every button made by Button() is kept here by name for Click(); a name used twice keeps the
	/// last object.
	/// </summary>
	readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();

	// The level scene as the engine builds it: level 2 of 6, the given lives and 100 coins.
	void Build(int lives = 5, int level = 2, string stars = "000000", int time = 0)
	{
		// Static values and saved prefs are reset here, since static state outlives each test
		// instance and every test must start from the same values.
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, 100);
		PlayerPrefs.SetInt("GameLifes", lives);
		PlayerPrefs.SetString(StoreManager.levelstarsStr, stars);
		StoreManager.NoOfLives = lives;
		MironoLevelParserXML.currentLevel = level;
		// With 1.5 s, the fail test finds no ad 1.3 s after the endgame click (its 0.3 s plus 1 s)
		// and one ad at 1.5 s.
		gameConfigs.LfAdDelay = 1.5f;
		GameConfigs2015.myLFs = new ParseObject("LevelFails");
		GameConfigs2015.myQuits = new ParseObject("LevelQuits");
		OneSignal.Tags.Clear();
		Advertisement.ShowCount = 0;
		GameManager.gamePaused = false;
		gameConfigs.ismoreGamesShowing = false;
		FBMainMenu.IsFBPopupOpened = false;
		OnDemandLevels.IsOpened = false;
		LcAnim.IsFBscoreBeated = false;
		Make("Language").AddComponent<languageSetup>();
		GameObject audio = Make("Audio", null, false);
		RPlayer rp = audio.AddComponent<RPlayer>();
		rp.PlayMusicDefault = false;
		// One AudioSource serves all six source fields.
		rp.MUSICSOURCE = rp.SOUNDSOURCE = rp.SOURCE3 = rp.SOURCE4 = rp.SOURCE5 = rp.SOURCE6 = audio.AddComponent<AudioSource>();
		audio.SetActive(true);
		Make("Showblackbg").AddComponent<SpriteRenderer>().gameObject.AddComponent<Showblackbg>();
		Make("TargetBoard").AddComponent<TargetBoard>();
		Label("messageTxt");
		GameObject panel = Make("GameManagerPanel", null, false);
		panel.AddComponent<AudioPlayer>();
		wc = panel.AddComponent<WinningConditions>();
		// 0 gives a moves level; the tests pass 1 to get a timed level and its Notime popup.
		wc.TimeGiven = time;
		GameManager gm = panel.AddComponent<GameManager>();
		gm.boardWidth = gm.boardHeight = 3;
		panel.SetActive(true);

		GameObject settings = Make("Settings", null, false);
		IngameSettings ins = settings.AddComponent<IngameSettings>();
		ins.btns = new GameObject[0];
		ins.objList = new[] { Make("Resume", settings.transform) };
		ins.settingsBtn = Make("SettingsImg").AddComponent<SpriteRenderer>();
		ins.settingsImgs = new Sprite[2];
		settings.SetActive(true);
		Page<QuitBoard>("QuitBoard", "Quit_No", "Quit_Yes");
		Button("Exit", settings);
		Button("Ingame_Exit", Make("Hud"));

		GameObject go = Make("PopUpNavigator", null, false);
		pn = go.AddComponent<PopUpNavigator>();
		pn.blackbg = Make("blackbg");
		pn.LEVELNO = Label("LEVELNO");
		pn.totalcoins = Label("totalcoins");
		pn.TotCoins = Label("TotCoins");
		pn.settingsBtn = Make("settingsBtn");
		pn.PlayAreaObjects = new[] { Make("Play0"), Make("Play1") };
		pn.sound_on = Make("sound_on");
		pn.sound_off = Make("sound_off");
		pn.music_on = Make("music_on");
		pn.music_off = Make("music_off");
		// Each page holds the buttons named after it, reachable through Click.
		pn.Nomovespopup = Page<Outofmovespage>("Nomoves", "endgame", "keepmoving");
		pn.Notimepopup = Page<Outoftimepage>("Notime", "Time_keepmoving");
		pn.SkipLevelBg = Page<Skiplevelpage>("Skip", "Skip_Level_No");
		pn.LevelFailBg = Make("LevelFail");
		foreach (string n in new[] { "LF_Replay", "Retry_Lc", "LF_Close", "HomeBT" })
			Button(n, pn.LevelFailBg);
		// Hidden after its buttons are added, so a test can see the fail turn it on.
		pn.LevelFailBg.SetActive(false);
		pn.purchase_store_bg = Make("Store");
		pn.purchase_store_bg.SetActive(false);
		GameObject lc = Make("LevelComplete", null, false);
		LevelCompletePage lcp = lc.AddComponent<LevelCompletePage>();
		lcp.bestScore = Label("Best", lc.transform).GetComponent<TextMesh>();
		lcp.BestText = Label("BestText", lc.transform).GetComponent<TextMesh>();
		LcAnim anim = lc.AddComponent<LcAnim>();
		anim.RatingPopup = Button("RatingPopup", lc);
		anim.FactPopup = Make("Fact", lc.transform);
		anim.AchievementPopup = Make("Ach", lc.transform);
		anim.shareTickMark = Make("Tick", lc.transform);
		anim.shareUnTickMark = Make("UnTick", lc.transform);
		Button("Rating_Yes", anim.RatingPopup);
		Button("Rating_No", anim.RatingPopup);
		Button("LC_Next", lc);
		Button("LC_Close", lc);
		Make("Ad", lc.transform).AddComponent<BeforeLc>();
		pn.Levelcomplete = lc;
		go.SetActive(true);
		// One step so the scene has started before the test's first check.
		EngineHost.Step();
	}

	/// <summary>
	/// Builds the page inactive, adds T, gives a PageAnimationBase an empty btns array, adds the
	/// named buttons and activates the page.
	/// </summary>
	GameObject Page<T>(string name, params string[] names) where T : MonoBehaviour
	{
		GameObject page = Make(name, null, false);
		T c = page.AddComponent<T>();
		if (c is PageAnimationBase pa)
			pa.btns = new GameObject[0];
		foreach (string n in names)
			Button(n, page);
		page.SetActive(true);
		return page;
	}

	GameObject Button(string name, GameObject parent)
	{
		GameObject b = Make(name, parent.transform);
		b.AddComponent<onMouseDownFun>();
		buttons[name] = b;
		return b;
	}

	void Click(string name)
	{
		// Each click also runs 0.3 s so its handler and any short animation have played.
		EngineHost.Click(buttons[name]);
		EngineHost.Run(0.3f);
	}

	// Moves run out as the board settles, or the clock of a timed level runs down.
	void RunOut()
	{
		// Zero moves and a state check end the level; 2.5 s lets the out of moves or time popup
		// appear.
		wc.allowedMoves = 0;
		wc.CheckGameState();
		EngineHost.Run(2.5f);
	}

	/// <summary>
	/// Out of moves, then endgame: the level fails.
	/// </summary>
	void Fail()
	{
		RunOut();
		Click("endgame");
	}

	[Fact]
	public void LevelEndAwakeShowsLevelCoinsAndSavedSound()
	{
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Music", 0);
		Build();
		// Level number and coins come from Build's currentLevel 2 and 100 coins; sound and music
		// saved as 0 show the off icons and turn both off in the audio player.
		Assert.Equal("Level 2", Text(pn.LEVELNO));
		Assert.Equal("100", Text(GameObject.Find("messageTxt")));
		Assert.True(pn.sound_off.activeSelf);
		Assert.True(pn.music_off.activeSelf);
		Assert.False(pn.ap.enableSoundFX);
		Assert.False(pn.ap.enableMusic);
		Assert.False(pn.Levelcomplete.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LevelEndOutOfMovesEndsInLevelFail()
	{
		Build(lives: 5);
		RunOut();
		Assert.True(pn.Nomovespopup.activeSelf);
		Assert.Equal("100", Text(pn.totalcoins));
		Click("endgame");
		Assert.True(pn.LevelFailBg.activeSelf);
		Assert.True(wc.isGameOver);
		// Failing spends a life: 5 becomes 4.
		Assert.Equal(4, PlayerPrefs.GetInt("GameLifes"));
		Assert.True(pn.PlayAreaObjects[0].transform.position.y < -9f);
		EngineHost.Run(1f);
		Assert.Equal(0, Advertisement.ShowCount);
		EngineHost.Run(0.2f);
		Assert.Equal(1, Advertisement.ShowCount);
		EngineHost.Run(2f);
		// The fail is counted under L2, and LALF is saved both in prefs and as a tag.
		Assert.Equal(1L, GameConfigs2015.myLFs.Get<long>("L2"));
		Assert.Equal(1, PlayerPrefs.GetInt("LALF"));
		Assert.Equal("1", OneSignal.Tags["LALF"]);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LevelEndKeepPlayingContinuesTheLevel(bool timed)
	{
		Build(time: timed ? 1 : 0);
		RunOut();
		Assert.True((timed ? pn.Notimepopup : pn.Nomovespopup).activeSelf);
		Click(timed ? "Time_keepmoving" : "keepmoving");
		Assert.False(WinningConditions.isoutofMovesAndTime);
		Assert.True(wc.CanMakeMove());
		// Keeping on costs coins, so fewer than 100 remain.
		Assert.True(StoreManager.SHOWCOINS() < 100);
		EngineHost.Run(1f);
		Assert.False((timed ? pn.Notimepopup : pn.Nomovespopup).activeSelf);
		Assert.False(pn.LevelFailBg.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LevelEndBackOnOutOfMovesOrTimeFails(bool timed)
	{
		Build(time: timed ? 1 : 0);
		RunOut();
		// Back on the out of moves or time popup ends like endgame: level fail and a life spent.
		BackNavController.BackNavigationCheck();
		EngineHost.Run(0.7f);
		Assert.True(pn.LevelFailBg.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("GameLifes"));
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(2, "LF_Replay", "InGame")]
	[InlineData(1, "Retry_Lc", "LevelSelection")]
	[InlineData(3, "LF_Close", "LevelSelection")]
	public void LevelEndReplayNeedsALifeLeft(int lives, string button, string scene)
	{
		Build(lives);
		Fail();
		Assert.Equal(lives - 1, PlayerPrefs.GetInt("GameLifes"));
		Click(button);
		EngineHost.Run(0.2f);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(false, 2, "L2", 1)]
	[InlineData(true, 1001, "LOD1001", 0)]
	public void LevelEndFailCountersByLevelKind(bool onDemand, int level, string key, int lalf)
	{
		TargetBoard.isOnDemandLevel = onDemand;
		try
		{
			Build(level: level);
			Fail();
			EngineHost.Run(4f);
			Assert.Equal(1L, GameConfigs2015.myLFs.Get<long>(key));
			Assert.Equal(lalf, PlayerPrefs.GetInt("LALF"));
			Assert.Empty(EngineHost.Errors);
		}
		finally
		{
			// Static level state is restored even if an assert fails, so later tests see a normal
			// level 1.
			TargetBoard.isOnDemandLevel = false;
			MironoLevelParserXML.currentLevel = 1;
		}
	}

	[Fact]
	public void LevelEndQuitBoard()
	{
		Build();
		// Ingame_Exit then Exit opens the quit board and pauses; Quit_No closes it and resumes.
		Click("Ingame_Exit");
		Click("Exit");
		Assert.True(QuitBoard.obj.gameObject.activeSelf);
		Assert.True(GameManager.gamePaused);
		Click("Quit_No");
		EngineHost.Run(0.5f);
		Assert.False(QuitBoard.obj.gameObject.activeSelf);
		Assert.False(GameManager.gamePaused);
		Click("Ingame_Exit");
		Click("Exit");
		// Quit_Yes fails the level, spends a life and counts a quit under L2; HomeBT then loads
		// Menu.
		Click("Quit_Yes");
		Assert.True(pn.LevelFailBg.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("GameLifes"));
		Assert.Equal(1L, GameConfigs2015.myQuits.Get<long>("L2"));
		Click("HomeBT");
		EngineHost.Run(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LevelEndLeavingTheAppDuringPlayPauses()
	{
		// The scene is built by LoadScene, so the pause is sent to a loaded InGame scene.
		EngineHost.SceneBuilder = scene => Build();
		EngineHost.LoadScene("InGame");
		EngineHost.Step();
		EngineHost.ApplicationPause(true);
		Assert.True(GameManager.gamePaused);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LevelEndSkipLevelBoardLeadsToLevelFail()
	{
		Build();
		// The skip board pauses the game; Skip_Level_No leads to level fail and spends a life.
		pn.ShowSkipLevelBoard();
		Assert.True(pn.SkipLevelBg.activeSelf);
		Assert.True(GameManager.gamePaused);
		Click("Skip_Level_No");
		EngineHost.Run(0.5f);
		Assert.False(pn.SkipLevelBg.activeSelf);
		Assert.True(pn.LevelFailBg.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("GameLifes"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LevelEndCompleteSavesStarsAndGoesToTheMap()
	{
		// Level 2's stars are the second character: 1 stored and a bar of 70 saves 3, giving
		// 030000; level 3 is then unlocked and Rating_No tags Rtdc.
		Build(stars: "010000");
		wc.score = wc.scoreToReach;
		bar.barDisplay = 70f;
		wc.GAMEOVER(0);
		Assert.True(pn.Levelcomplete.activeSelf);
		Assert.Equal("030000", PlayerPrefs.GetString(StoreManager.levelstarsStr));
		EngineHost.Run(1.1f);
		// One ad by 1.1 s after level complete.
		Assert.Equal(1, Advertisement.ShowCount);
		Click("LC_Next");
		Assert.True(LcAnim.Obj.RatingPopup.activeSelf);
		// The map scene is built when Rating_No loads LevelSelection.
		EngineHost.SceneBuilder = n => Make("Map").AddComponent<LController>();
		Click("Rating_No");
		EngineHost.Run(0.2f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr));
		Assert.Equal("1", OneSignal.Tags["Rtdc"]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LevelEndScoreBarTweensTheStars()
	{
		Build();
		GameObject go = Make("bar", null, false);
		bar b = go.AddComponent<bar>();
		Make("Barscale");
		b.YellowCircle = Make("Circle");
		b.starGlow = Make("Glow");
		b.Stars = new GameObject[3];
		b.starposi = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			b.Stars[i] = Make("Star" + i);
			b.starposi[i] = Make("Slot" + i);
			b.starposi[i].transform.position = new Vector3(i + 1, 5, 0);
		}
		go.SetActive(true);
		EngineHost.Step();
		GamePiece gp = new GamePiece(null, null, 0);
		// Each call adds scoreToReach: after the first the bar has one star in its slot and the
		// second not yet; after the second all three.
		wc.pieceCleared(gp, wc.scoreToReach);
		EngineHost.Run(2f);
		Assert.Equal(1, bar.StarCount);
		Assert.Equal(b.starposi[0].transform.position, b.Stars[0].transform.position);
		Assert.NotEqual(b.starposi[1].transform.position, b.Stars[1].transform.position);
		wc.pieceCleared(gp, wc.scoreToReach);
		EngineHost.Run(2f);
		Assert.Equal(3, bar.StarCount);
		Assert.Equal(b.starposi[2].transform.position, b.Stars[2].transform.position);
		wc.GAMEOVER(0);
		Assert.Equal("030000", PlayerPrefs.GetString(StoreManager.levelstarsStr));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Stored and earned stars for level 2: 70 or 60 earn 3, 59.5 earns 2, 35 earns 1; a stored 3
	/// with 40 and a stored 2 with 10 are kept, never lowered.
	/// </summary>
	[Theory]
	[InlineData("0", 70f, "3")]
	[InlineData("2", 60f, "3")]
	[InlineData("0", 59.5f, "2")]
	[InlineData("3", 40f, "3")]
	[InlineData("0", 35f, "1")]
	[InlineData("2", 10f, "2")]
	public void LevelEndStarRatingNeverLowered(string stored, float barValue, string saved)
	{
		Build(stars: "0" + stored + "0000");
		bar.barDisplay = barValue;
		pn.ShowLeveComplete();
		Assert.Equal("0" + saved + "0000", PlayerPrefs.GetString(StoreManager.levelstarsStr));
	}

	[Fact]
	public void LevelEndOnDemandCompleteKeepsTheStars()
	{
		// On-demand levels leave the stars string as it was, 210000 here, and LC_Close returns to
		// the map.
		TargetBoard.isOnDemandLevel = true;
		try
		{
			Build(level: 1001, stars: "210000");
			bar.barDisplay = 70f;
			pn.ShowLeveComplete();
			Assert.True(pn.Levelcomplete.activeSelf);
			Assert.Equal("210000", PlayerPrefs.GetString(StoreManager.levelstarsStr));
			Click("LC_Close");
			EngineHost.Run(0.2f);
			Assert.Equal("LevelSelection", Application.loadedLevelName);
			Assert.Empty(EngineHost.Errors);
		}
		finally
		{
			TargetBoard.isOnDemandLevel = false;
			MironoLevelParserXML.currentLevel = 1;
		}
	}
}

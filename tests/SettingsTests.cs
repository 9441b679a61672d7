// The settings pages and sound switches, the back key, the exit page and the toasts.
using System;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// Base for the settings tests: it builds the map or level objects the tests need and keeps the
/// game's static flags reset around every test.
/// </summary>
public abstract class SettingsScene : SceneTest, IDisposable
{
	/// <summary>
	/// Common sets rp on every build, so after a scene load it points at the newest RPlayer; only
	/// Map sets tb and sp.
	/// </summary>
	protected RPlayer rp;
	protected TargetBoard tb;
	protected SettingPageAnim sp;

	/// <summary>
	/// Static fields outlive each test instance, so clearing them here means a test never starts
	/// from flags left by whatever ran before it in the same process.
	/// </summary>
	protected SettingsScene()
	{
		Clear();
	}

	/// <summary>
	/// Because the class lists IDisposable again, this public method re-implements the interface,
	/// so the runner's Dispose call lands here rather than on SceneTest's; the base cleanup runs
	/// first and the flags are cleared after it.
	/// </summary>
	public new void Dispose()
	{
		base.Dispose();
		Clear();
	}

	/// <summary>The game's static flags these pages set, cleared for the next test.</summary>
	static void Clear()
	{
		// Every flag goes back to false except LController.isEnabled, which starts true; the tests
		// assert on several of these (gamePaused, the isShowing flags), so a value left by an
		// earlier test would change their outcome.
		LController.isEnabled = true;
		SettingPageAnim.isShowing = false;
		gameConfigs.ismoreGamesShowing = gameConfigs.IsSubscribePopupOpened = false;
		OnDemandLevels.IsOpened = FBMainMenu.IsFBPopupOpened = WinningConditions.Maxlevelplayed = false;
		TargetBoard.DIscountShowing = TargetBoard.IsHelpShowing = false;
		BoosterPanel.isShowing = DailyChallenge.isShowing = LoadThisLevel.isShowing = GetMoreLifeAnim.isShowing = false;
		NewMoreFun.isShowing = HelpManager.isShowing = BoosterLockPopup.isShowing = BoosterStrip.isShowing = false;
		GameManager.gamePaused = false;
		PopUpNavigator.isShowingPurchasePage = PopUpNavigator.isLevelFailed = PopUpNavigator.isLevelCompleted = false;
		BackNavController.Trimstring("");
	}

	protected static void Back(float wait = 0.5f)
	{
		// Escape is held for exactly one Step and then released, so it reads as a single press;
		// the wait afterwards gives a closing animation or scene load time to finish, which is why
		// the map-to-menu test passes 1 s.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.Step();
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.Run(wait);
	}

	/// <summary>
	/// Each sound channel gets its own object and AudioSource, so muting one can be checked apart
	/// from the others.
	/// </summary>
	static AudioSource Src(string name)
	{
		return Make(name).AddComponent<AudioSource>();
	}

	/// <summary>The objects every scene has: config (reads the back key), sounds, backdrop.</summary>
	protected void Common()
	{
		Make("Config").AddComponent<gameConfigs>();
		Make("Language").AddComponent<languageSetup>();
		// The RPlayer object stays inactive until all six sources are assigned, so the component's
		// Awake, which Unity defers until activation, already sees them.
		GameObject r = Make("RPlayer", null, false);
		rp = r.AddComponent<RPlayer>();
		rp.MUSICSOURCE = Src("Music");
		rp.SOUNDSOURCE = Src("Sound");
		rp.SOURCE3 = Src("S3");
		rp.SOURCE4 = Src("S4");
		rp.SOURCE5 = Src("S5");
		rp.SOURCE6 = Src("S6");
		r.SetActive(true);
		Backdrop();
	}

	/// <summary>The level map's header with its settings panel (about, more games) and toggles.</summary>
	protected void Map()
	{
		Common();
		Make("LC").AddComponent<LController>();
		// This uses the same pattern: TargetBoard is activated only after its black image and the
		// four on/off button pairs are set.
		GameObject t = Make("TargetBoard", null, false);
		tb = t.AddComponent<TargetBoard>();
		tb.BlackImage = Make("BlackImage");
		tb.sound_on = Btn("Sound_On");
		tb.sound_off = Btn("Sound_Off");
		tb.music_on = Btn("Music_On");
		tb.music_off = Btn("Music_Off");
		tb.notific_on = Btn("Notific_On");
		tb.notific_off = Btn("Notific_Off");
		tb.hints_on = Btn("Hints_On");
		tb.hints_off = Btn("Hints_Off");
		t.SetActive(true);
		// The settings sub-pages below are created as children of the page's transform.
		sp = Page<SettingPageAnim>("Settings");
		Transform s = sp.transform;
		sp.FreeCoinsImg = Make("FreeCoins", s);
		sp.AboutPage = Make("About", s);
		sp.AboutPage.AddComponent<AboutPage>();
		sp.SettingPage = Make("SettingPage", s);
		sp.MoreGamePage = Make("MoreGamePage", s);
		sp.MgCamera = Make("MgCamera", s);
		// HelpCam is the one object here that is made at the root and not under the settings page.
		sp.HelpCam = Make("HelpCam");
		sp.SettingCollider = Make("pageBackCollider_settings", s);
		// One item under SettingPage and two blank sprites fill the arrays the page reads; Level
		// gives IngameSettings the same pair.
		sp.objList = new[] { Make("Item", sp.SettingPage.transform) };
		sp.settingsBtn = Make("SettingsIcon").AddComponent<SpriteRenderer>();
		sp.settingsImgs = new[] { new Sprite(), new Sprite() };
		sp.gameObject.SetActive(true);
		// One Step lets Start run on everything built above before the test clicks anything.
		EngineHost.Step();
	}

	/// <summary>
	/// Only Level sets these, so in a map scene they stay null.
	/// </summary>
	protected PopUpNavigator pn;
	protected IngameSettings ins;
	protected AudioPlayer ap;

	/// <summary>A level: the board's audio player, the popup navigator and its in-game settings.</summary>
	protected void Level()
	{
		Common();
		Make("TargetBoard").AddComponent<TargetBoard>();
		Make("Rules").AddComponent<WinningConditions>();
		// The AudioPlayer sits on GameManagerPanel; the level tests check its enableMusic and
		// enableSoundFX flags for the sound choice.
		ap = Make("GameManagerPanel").AddComponent<AudioPlayer>();
		Label("messageTxt");
		ins = Page<IngameSettings>("IngameSettings");
		ins.objList = new[] { Make("Item", ins.transform) };
		ins.settingsBtn = Make("SettingsIcon").AddComponent<SpriteRenderer>();
		ins.settingsImgs = new[] { new Sprite(), new Sprite() };
		ins.gameObject.SetActive(true);
		// PopUps stays inactive until LEVELNO, the backgrounds and its four sound buttons are set,
		// for the same deferred-Awake reason as RPlayer.
		GameObject p = Make("PopUps", null, false);
		pn = p.AddComponent<PopUpNavigator>();
		pn.LEVELNO = Label("LevelNo");
		pn.blackbg = Make("blackbg");
		pn.Levelcomplete = Make("Levelcomplete");
		// SkipLevelBg is the only popup object here that is created inactive.
		pn.SkipLevelBg = Make("SkipLevelBg", null, false);
		pn.settingsBtn = Make("SettingsBtn");
		pn.sound_on = Btn("iSound_On");
		pn.sound_off = Btn("iSound_Off");
		pn.music_on = Btn("iMusic_On");
		pn.music_off = Btn("iMusic_Off");
		p.SetActive(true);
		// The exit button is made at the root, and the tests reach it with Find("Ingame_Exit").
		Btn("Ingame_Exit");
		EngineHost.Step();
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so a lookup that succeeds also shows that the
	/// page is showing.
	/// </summary>
	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}
}

public class SettingsMapTests : SettingsScene
{
	[Fact]
	public void SettingsPageSwitchesAreSavedAndApplied()
	{
		// A signed-up user makes ParseUser.CurrentUser available for the "pnid" value checked
		// below; a fresh Guid keeps the name unique on every run.
		new ParseUser { Username = "set" + Guid.NewGuid(), Password = "p" }.SignUpAsync();
		Map();
		GameObject open = Btn("Setting_Btn"), close = Btn("Setting_Close");
		Click(open);
		Assert.True(sp.gameObject.activeSelf);
		Assert.True(SettingPageAnim.isShowing);
		// Each _on button shows while its setting is on, so a click turns that setting off: all
		// four prefs become 0, the sound and music sources mute, and the off buttons take their
		// place.
		Click(tb.sound_on);
		Click(tb.music_on);
		Click(tb.notific_on);
		Click(tb.hints_on);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("Notifications"));
		Assert.Equal(0, PlayerPrefs.GetInt("Hints"));
		Assert.Equal("off", ParseUser.CurrentUser["pnid"]);
		Assert.True(rp.SOUNDSOURCE.mute && rp.MUSICSOURCE.mute);
		Assert.True(tb.sound_off.activeSelf && !tb.sound_on.activeSelf && tb.hints_off.activeSelf);
		// Clicking music_off turns music back on: the pref becomes 1 and the source is unmuted and
		// playing again.
		Click(tb.music_off);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.True(rp.MUSICSOURCE.isPlaying && !rp.MUSICSOURCE.mute);
		// The 0.5 s wait lets the page's closing animation end before it is checked.
		Click(close, 0.5f);
		Assert.False(sp.gameObject.activeSelf);
		Assert.False(SettingPageAnim.isShowing);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Moregames has no close button in the data, so for that case only the open state is checked.
	/// </summary>
	[Theory]
	[InlineData("About_Btn", "About", "About_Close")]
	[InlineData("Moregames", "MoreGamePage", null)]
	public void InnerPageStaysOpenUntilClosed(string button, string page, string closer)
	{
		Map();
		Click(Btn("Setting_Btn"));
		// The 1 s wait covers the inner page's transition; the main SettingPage is expected hidden
		// while the inner page shows.
		Click(Btn(button), 1f);
		Assert.True(sp.gameObject.activeSelf);
		Assert.True(Find(page).activeSelf);
		Assert.False(sp.SettingPage.activeSelf);
		if (closer != null)
		{
			Click(Btn(closer), 1f);
			Assert.False(sp.AboutPage.activeSelf);
			Assert.False(SettingPageAnim.isShowing);
		}
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ChoiceSurvivesASceneLoad()
	{
		Map();
		Click(tb.sound_on);
		Click(tb.music_on);
		// Loading InGame runs Level, which rebuilds RPlayer, AudioPlayer and PopUpNavigator; rp
		// now refers to the new RPlayer, so the muted state checked here comes from the saved
		// choice and not from the old objects.
		EngineHost.SceneBuilder = name => Level();
		EngineHost.LoadScene("InGame");
		Assert.True(rp.ismutemusic && rp.ismutesound);
		Assert.False(rp.MUSICSOURCE.isPlaying);
		Assert.False(ap.enableMusic || ap.enableSoundFX);
		Assert.True(pn.sound_off.activeSelf && pn.music_off.activeSelf && !pn.sound_on.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BackKeyClosesNewestPageFirst()
	{
		// Loading LevelSelection first makes it the current scene, and Map then builds in it.
		EngineHost.LoadScene("LevelSelection");
		Map();
		tb.StorePage = Page<StorePageAnim>("Store").gameObject;
		tb.StorePage.SetActive(true);
		Click(Btn("Setting_Btn"));
		// Settings opened first and the store on top give "_Settings_Store"; each Back closes the
		// page named last, so the store closes first and then settings, which leaves the string
		// empty.
		tb.ShowStorepage();
		EngineHost.Step();
		Assert.Equal("_Settings_Store", BackNavController.pageNavigationStr);
		Back();
		Assert.False(tb.StorePage.activeSelf);
		Assert.True(sp.gameObject.activeSelf);
		Back();
		Assert.False(sp.gameObject.activeSelf);
		Assert.Equal("", BackNavController.pageNavigationStr);
		Assert.Empty(EngineHost.Errors);
	}
}

public class SettingsInGameTests : SettingsScene
{
	[Fact]
	public void IngameSettingsPauseAndSwitchSound()
	{
		EngineHost.LoadScene("InGame");
		Level();
		// Ingame_Exit opens the in-game settings: the page shows, the game pauses and pn.OnExit is
		// set.
		Click(Find("Ingame_Exit"));
		Assert.True(ins.gameObject.activeSelf && GameManager.gamePaused && pn.OnExit);
		// As on the map, the iSound_On and iMusic_On buttons turn sound off, and the choice
		// reaches both RPlayer and the board's AudioPlayer.
		Click(pn.sound_on);
		Click(pn.music_on);
		Assert.True(rp.ismutesound && rp.ismutemusic && !ap.enableSoundFX && !ap.enableMusic);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Click(pn.sound_off);
		Click(pn.music_off);
		Assert.False(rp.ismutesound || rp.ismutemusic || rp.SOUNDSOURCE.mute);
		Assert.True(ap.enableSoundFX && ap.enableMusic && ap.bgmPlayer.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// There are three ways out, and each must hide the page and clear both pause flags: the resume
	/// button, the page's back collider, and the back key when the data is null.
	/// </summary>
	[Theory]
	[InlineData("resume")]
	[InlineData("pageBackCollider_IngameSettings")]
	[InlineData(null)]
	public void ClosingIngameSettingsResumes(string button)
	{
		EngineHost.LoadScene("InGame");
		Level();
		Click(Find("Ingame_Exit"));
		if (button == null)
			Back();
		else
			Click(Btn(button), 0.5f);
		Assert.False(ins.gameObject.activeSelf);
		Assert.False(GameManager.gamePaused || pn.OnExit);
		Assert.Empty(EngineHost.Errors);
	}
}

public class SettingsQuitTests : SettingsScene
{
	[Fact]
	public void BackKeyInALevelPausesWithTheQuitBoardAndResumes()
	{
		EngineHost.LoadScene("InGame");
		Level();
		Exit();
		QuitBoard qb = Page<QuitBoard>("QuitBoard");
		qb.gameObject.SetActive(true);
		// In a level, the first Back shows the quit board and pauses the game; the second hides it
		// and resumes.
		Back();
		Assert.True(qb.gameObject.activeSelf && GameManager.gamePaused);
		Back();
		Assert.False(qb.gameObject.activeSelf || GameManager.gamePaused);
		Assert.Empty(EngineHost.Errors);
	}
}

public class SettingsExitTests : SettingsScene
{
	[Fact]
	public void BackKeyWithNothingOpenAsksBeforeQuitting()
	{
		// In Menu with nothing open, Back shows the exit page; ExitNo hides it, a second Back
		// shows it again, and ExtiYes sets EngineHost.Quit.
		EngineHost.LoadScene("Menu");
		Map();
		ExitPage ep = Exit();
		Back();
		Assert.True(ep.newExitBG.activeSelf);
		Click(Btn("ExitNo"));
		Assert.False(ep.newExitBG.activeSelf);
		Back();
		Click(Btn("ExtiYes"));
		Assert.True(EngineHost.Quit);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BackKeyOnTheMapGoesToTheMenu()
	{
		// On LevelSelection the same key loads Menu and does not show the exit page; the 1 s wait
		// covers the scene load.
		EngineHost.LoadScene("LevelSelection");
		Map();
		ExitPage ep = Exit();
		Back(1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(ep.newExitBG.activeSelf);
	}

	[Fact]
	public void ToastsShowAndHideThemselves()
	{
		Common();
		// Alert stays inactive until its two labels are set; Note gets one label.
		GameObject a = Make("Alert", null, false);
		Ingamealert ia = a.AddComponent<Ingamealert>();
		ia.Alerttext = Label("AlertText", a.transform).GetComponent<TextMesh>();
		ia.Title = Label("AlertTitle", a.transform).GetComponent<TextMesh>();
		a.SetActive(true);
		Notificationalert na = Page<Notificationalert>("Note");
		na.Alerttext = Label("NoteText", na.transform).GetComponent<TextMesh>();
		na.gameObject.SetActive(true);
		Ingamealert.Showalertpage("Saved", "Hi");
		Notificationalert.Showalertpage("Sent");
		// After 1 s both toasts show the text passed in; by 2.5 s both have hidden themselves with
		// no further call.
		EngineHost.Run(1f);
		Assert.True(a.activeSelf && na.gameObject.activeSelf);
		Assert.Equal("Saved", Text(ia.Alerttext.gameObject));
		Assert.Equal("Sent", Text(na.Alerttext.gameObject));
		EngineHost.Run(1.5f);
		Assert.False(a.activeSelf || na.gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}
}

// The level map, loading screens and scrolling.
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Shared map setup: it stores the unlock and star progress, then builds one map piece of level
/// buttons that LevelSelection stacks, the LController and the target board with its page.
/// </summary>
public abstract class MapScene : SceneTest
{
	protected LevelSelection map;
	protected GameObject page;

	/// <summary>The map piece of perPiece level buttons (each with Lock and Star1-3) stacked by the map, LController, the target board and its page.</summary>
	protected void Build(int levels, int perPiece, int unlocked, string stars = "", bool lava = false)
	{
		// The unlock count and the star string are stored first, because the map reads them while
		// it builds.
		PlayerPrefs.SetInt(StoreManager.levelsUnlockedStr, unlocked);
		PlayerPrefs.SetString(StoreManager.levelstarsStr, stars);
		// These static flags and the logged-out state are reset so that nothing from an earlier
		// test blocks clicks or changes the map.
		OnDemandLevels.IsOpened = false;
		LController.isnextClicked = false;
		FB.HostLogOut();
		Make("Language").AddComponent<languageSetup>();
		SoundsAndBackdrop();
		// One template piece holds perPiece buttons, each with a Lock and three Star children that
		// the map shows or hides by level.
		GameObject piece = Make("Piece");
		for (int i = 1; i <= perPiece; i++)
		{
			GameObject b = Make("b" + i, piece.transform);
			b.AddComponent<LoadThisLevel>();
			foreach (string c in new[] { "Lock", "Star1", "Star2", "Star3" })
				Make(c, b.transform);
		}
		// The map starts inactive, so that the template, level count and spacing are set before
		// its start-up code stacks the copies.
		GameObject mo = Make("Map", null, false);
		map = mo.AddComponent<LevelSelection>();
		// When asked for, a lava object holding a rock becomes the map's first child, ahead of the
		// copies.
		if (lava)
			Make("rock", Make("lava", mo.transform).transform);
		map.obj = piece;
		map.totallevels = levels;
		map.totalobjectsinprefab = perPiece;
		map.reqdisttootherprefab = 20;
		map.finalval = 30;
		mo.SetActive(true);
		GameObject lc = Make("LController", null, false);
		lc.AddComponent<LController>().map = map;
		lc.SetActive(true);
		GameObject tbo = Make("TargetBoard", null, false);
		TargetBoard tb = tbo.AddComponent<TargetBoard>();
		tb.BlackImage = Make("BlackImage", tbo.transform, false);
		tb.LevelText = Label("LevelText", tbo.transform).GetComponent<TextMesh>();
		// The target page starts inactive and gets its Play and Close buttons before it is
		// switched on.
		tb.LS_TargetBoard = Make("LS_TargetBoard", tbo.transform, false).AddComponent<TargetPage>();
		tb.LS_TargetBoard.btns = new GameObject[0];
		page = tb.LS_TargetBoard.gameObject;
		Make("TR_Play", page.transform).AddComponent<onMouseDownFun>();
		Make("TR_Close", page.transform).AddComponent<onMouseDownFun>();
		page.SetActive(true);
		tbo.SetActive(true);
		// One frame lets the map stack its pieces and number the buttons before a test looks them
		// up.
		EngineHost.Step();
	}

	/// <summary>
	/// Searches each child of the map for a button named after the level number, and returns the
	/// first match or null.
	/// </summary>
	protected Transform Button(int level)
	{
		foreach (Transform piece in map.transform)
			if (piece.Find(level.ToString()))
				return piece.Find(level.ToString());
		return null;
	}
}

public class MapLevelTests : MapScene
{
	[Fact]
	public void OpenLevelShowsItsTargetAndPlayLoadsIt()
	{
		// Six levels, four per piece and 3 unlocked, with the star string "21": level 1 shows 2
		// stars and level 2 shows 1.
		Build(6, 4, 3, "21");
		Assert.True(Button(4).Find("Lock").gameObject.activeSelf);
		Assert.False(Button(3).Find("Lock").gameObject.activeSelf);
		Assert.True(Button(1).Find("Star2").gameObject.activeSelf);
		Assert.False(Button(2).Find("Star2").gameObject.activeSelf);

		// Clicking an open level shows its target page with the level number, and closing the page
		// turns the map's input back on.
		Click(Button(3).gameObject, 0.5f);
		Assert.True(page.activeSelf);
		Assert.Equal("Level 3", Text(GameObject.Find("LevelText")));
		Click(GameObject.Find("TR_Close"), 0.5f);
		Assert.False(page.activeSelf);
		Assert.True(LController.isEnabled);

		// Play loads the InGame scene with level 2 selected in both level parsers.
		Click(Button(2).gameObject, 0.5f);
		Click(GameObject.Find("TR_Play"), 1f);
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.Equal(2, BalaLevelParserXML.currentLevel);
		Assert.Equal(22, MironoLevelParserXML.currentLevelVo.moves);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// The copy count is levels divided by buttons per piece, rounded up: 6/4 and 8/4 give 2, and
	/// 9/4 gives 3.
	/// </summary>
	[Theory]
	[InlineData(6, 4, 2, false)]
	[InlineData(8, 4, 2, false)]
	[InlineData(9, 4, 3, true)]
	public void MapStacksCeilingOfCopiesAndNumbersButtons(int levels, int perPiece, int copies, bool lava)
	{
		Build(levels, perPiece, 1, "", lava);
		// When the lava object is present it sits at child index 0, so copies start at index 1.
		int first = lava ? 1 : 0;
		Assert.Equal(copies + first, map.transform.childCount);
		if (lava)
			Assert.Equal("rock", map.transform.Find("lava").GetChild(0).name);
		for (int i = 0; i < copies; i++)
		{
			Transform piece = map.transform.GetChild(i + first);
			Assert.Equal(i.ToString(), piece.name);
			// Copy i is named i and placed 20 units per index up, the spacing set in Build; copy 1
			// holds buttons perPiece+1 to 2*perPiece.
			Assert.Equal(20f * i, piece.position.y, 3);
			for (int b = 0; b < perPiece; b++)
				Assert.Equal((i * perPiece + b + 1).ToString(), piece.GetChild(b).name);
		}
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Each row is the clicked level, the unlock count, the star string and whether the target
	/// opens.
	/// </summary>
	[Theory]
	[InlineData(4, 3, "", false)]
	[InlineData(3, 3, "", true)]
	[InlineData(4, 1, "321", true)]
	[InlineData(5, 1, "321", false)]
	public void OnlyOpenLevelsOpenTheirTarget(int level, int unlocked, string stars, bool opens)
	{
		// With 1 unlocked and three star entries, level 4 still opens but level 5 does not, so the
		// star string opens the level after its last entry.
		Build(6, 4, unlocked, stars);
		Click(Button(level).gameObject, 0.5f);
		Assert.Equal(opens, page.activeSelf);
		if (opens)
			Assert.Equal(level, MironoLevelParserXML.currentLevel);
	}
}

public class MapCharacterTests : SceneTest
{
	[Fact]
	public void MapCharactersPlayHideRunOffAndComeBack()
	{
		// The characters are built after the map scene is loaded, with its music switched off.
		EngineHost.LoadScene("LevelSelection");
		GameObject rp = Make("RPlayer", null, false);
		rp.AddComponent<RPlayer>().PlayMusicDefault = false;
		rp.SetActive(true);
		GameObject all = Make("Chars", null, false);
		GameObject ch = Make("Char", all.transform);
		Animator an = ch.AddComponent<Animator>();
		ch.AddComponent<NewCharController>();
		all.AddComponent<AllAnimController>().Chars = new[] { ch };
		all.SetActive(true);
		// Enabling the character controller fires an entry trigger whose name starts with "Anim".
		Assert.StartsWith("Anim", an.LastTrigger);
		// The entry plays once: no second trigger comes on the next frame.
		an.SetTrigger("Shown");
		EngineHost.Step();
		Assert.Equal("Shown", an.LastTrigger);
		// Three hide messages in a row make the character run off.
		for (int i = 0; i < 3; i++)
			ch.SendMessage("HideAnim");
		Assert.Equal("Run", an.LastTrigger);
		// The character is hidden after about 6 seconds and shown again within the next 15.
		EngineHost.Run(6f);
		Assert.False(ch.activeSelf);
		EngineHost.Run(15f);
		Assert.True(ch.activeSelf);

		// The static character index is reset, since statics keep their values between tests.
		InstanceMiniChar.CharNo = 0;
		GameObject spot = Make("TreeSpot", null, false);
		GameObject tree = Make("Tree", null, false);
		Animator ta = tree.AddComponent<Animator>();
		LS_Char_Controll lc = tree.AddComponent<LS_Char_Controll>();
		lc.animator = ta;
		lc.AnimState = LS_Char_Controll.AnimName.TreePulling;
		lc.TreeImg = Make("TreeImg", tree.transform, false);
		lc.FallingFruits = new GameObject[0];
		InstanceMiniChar mini = spot.AddComponent<InstanceMiniChar>();
		mini.isTreeChar = true;
		mini.AllChar = new[] { Make("Other", null, false), tree };
		// Activating the spot shows the tree character and moves it under the spot; the pulling
		// animation and tree picture follow one frame later.
		spot.SetActive(true);
		EngineHost.Step();
		Assert.True(tree.activeSelf);
		Assert.Same(spot.transform, tree.transform.parent);
		EngineHost.Step();
		Assert.True(ta.GetBool("TreePulling"));
		Assert.True(lc.TreeImg.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}
}

public class MapLoadingTests : SceneTest
{
	[Fact]
	public void LoadingShowsTipBarAndPercentThenLoadsTheScene()
	{
		// The scene set here is loaded once the bar reaches 100%; after that the static is set
		// back to LevelSelection.
		Loading.LoadScene = "Menu";
		GameObject go = Make("Loading", null, false);
		Loading l = go.AddComponent<Loading>();
		GameObject tip = Label("Tip"), pc = Label("Percent");
		l.Loadingtxt = tip.GetComponent<TextMesh>();
		l.ProgressStatus = pc.GetComponent<TextMesh>();
		l.LoadingBar = Make("Bar");
		go.SetActive(true);
		string shown = "";
		// The percent label is read once per frame across four frames.
		for (int i = 0; i < 4; i++)
		{
			EngineHost.Step();
			shown += Text(pc) + " ";
		}
		// Progress runs 0%, 34%, 69%, then 100% over four frames, with the bar at full width.
		Assert.Equal("0% 34% 69% 100% ", shown);
		Assert.Equal(1f, l.LoadingBar.transform.localScale.x);
		Assert.EndsWith("...", Text(tip));
		Assert.Equal("LevelSelection", Loading.LoadScene);
		// The fifth frame loads Menu, the scene named before the start.
		EngineHost.Step();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpinnerTurnsThroughTheLoadAndDotsCycle()
	{
		GameObject a = Make("AsyncLoader", null, false);
		AsyncLevelLoadingAnim anim = a.AddComponent<AsyncLevelLoadingAnim>();
		anim.wheel = Make("wheel", a.transform, false);
		a.SetActive(true);
		GameObject r = Make("Rotater", null, false);
		loadRotater lr = r.AddComponent<loadRotater>();
		GameObject txt = Label("LoadingTxt");
		lr.loadingTxt = txt.GetComponent<TextMesh>();
		r.SetActive(true);
		// The wheel is shown at once, and the dots text starts with one dot.
		Assert.True(anim.wheel.activeSelf);
		Assert.Equal("Loading.", Text(txt));
		EngineHost.Run(1f);
		// The rotater turns 180 degrees in one second.
		Assert.Equal(180f, r.transform.localEulerAngles.z, 1);
		string shown = Text(txt);
		// Every half second the dots grow by one, then wrap from three back to one.
		for (int i = 0; i < 2; i++)
		{
			EngineHost.Run(0.5f);
			shown += " " + Text(txt);
		}
		Assert.Equal("Loading.. Loading... Loading.", shown);

		// Starting an async load through the static makes the scene change within half a second.
		AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("InGame");
		EngineHost.Run(0.5f);
		Assert.Equal("InGame", Application.loadedLevelName);
		// Unity's bool check on the object shows the loading animation still exists after the load
		// and has kept turning its wheel.
		Assert.True(anim);
		Assert.NotEqual(0f, anim.wheel.transform.localEulerAngles.z);
		Assert.Empty(EngineHost.Errors);
	}
}

public class MapScrollTests : MapScene
{
	/// <summary>
	/// The list is locked at first: a drag does not move it and the store camera stays off until
	/// about a second has passed.
	/// </summary>
	[Fact]
	public void StoreListDragsAfterItsLockGlidesAndEasesBack()
	{
		GameObject cam = Make("StoreCam");
		GameObject list = Make("StoreList", null, false);
		SliderControllerNew s = list.AddComponent<SliderControllerNew>();
		s.storeCam = cam;
		s.Slider = list;
		s.maxTop = 1f;
		s.maxBottom = -3;
		list.SetActive(true);
		Assert.False(cam.activeSelf);
		// Each drag is press, move and release over three frames.
		Drag(100, 300);
		Assert.Equal(0f, list.transform.localPosition.y);

		EngineHost.Run(1f);
		Assert.True(cam.activeSelf);
		// After the lock, dragging down by 100 moves the list down; it keeps gliding past the
		// bottom limit of -3, then eases back to just at or below -3.
		Drag(300, 200);
		Assert.True(list.transform.localPosition.y < -0.53f - 0.4f);
		EngineHost.Run(0.3f);
		Assert.True(list.transform.localPosition.y < -3f);
		EngineHost.Run(5f);
		Assert.InRange(list.transform.localPosition.y, -3.05f, -3f);
		Assert.Empty(EngineHost.Errors);
	}

	static void Drag(float from, float to)
	{
		EngineHost.SetMouse(new Vector3(0, from, 0), true);
		EngineHost.Step();
		EngineHost.SetMouse(new Vector3(0, to, 0), true);
		EngineHost.Step();
		EngineHost.SetMouse(new Vector3(0, to, 0), false);
		EngineHost.Step();
	}

	/// <summary>
	/// Each row is input type, input value, the expected move in one frame and the position once
	/// held for a second; the touch delta is scaled by a tenth.
	/// </summary>
	[Theory]
	[InlineData(false, -1f, -10f, -60f)]
	[InlineData(false, 1f, 10f, 0f)]
	[InlineData(true, -50f, -5f, -60f)]
	public void MapMovesWithAxisOrTouchAndStaysBetweenItsLimits(bool touch, float input, float firstMove, float limit)
	{
		Build(6, 4, 1);
		if (touch)
			EngineHost.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, input) });
		else
			EngineHost.SetAxis("Vertical", input);
		EngineHost.Step();
		Assert.Equal(firstMove, map.transform.position.y, 3);
		// After a second of input the map stops at 0 at the top and -60 at the bottom, and it
		// stays there once the input stops.
		EngineHost.Run(1f);
		EngineHost.SetTouches();
		EngineHost.SetAxis("Vertical", 0f);
		EngineHost.Step();
		Assert.Equal(limit, map.transform.position.y, 3);
	}
}

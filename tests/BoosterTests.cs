// Boosters bought before a level on the target board, and the in-level booster strip.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds the target board and the in-level booster screens from bare objects, clicks their
/// buttons, and checks coins, stored stock, highlights and which panels are open. BoosterScene
/// supplies the shared parts. Fill uses reflection to give each null public GameObject or TextMesh
/// field a labelled child. Labels makes numbered label arrays. Common resets popup flags and adds
/// language, sounds and the alert. BuildMap or BuildLevel must run before any click, because every
/// helper and assertion reads the fields they set.
/// </summary>
public abstract class BoosterScene : SceneTest
{
	/// <summary>Unset object and label fields get a child with a label, as the scene would give.</summary>
	protected static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields that are already set are left alone, and fields of any other type are
			// skipped, so only missing scene references are filled.
			if (f.GetValue(c) != null || (f.FieldType != typeof(GameObject) && f.FieldType != typeof(TextMesh)))
				continue;
			GameObject go = Label(f.Name, c.transform);
			go.AddComponent<Renderer>();
			// A GameObject field receives the child itself, and a TextMesh field receives the
			// label component on it.
			f.SetValue(c, f.FieldType == typeof(GameObject) ? go : go.GetComponent<TextMesh>());
		}
	}

	protected static T[] Labels<T>(string name, Transform parent, int n) where T : Component
	{
		// Children are named name0 to name(n-1); for example, n = 3 with "High" gives High0, High1
		// and High2.
		return Enumerable.Range(0, n).Select(i => Label(name + i, parent).GetComponent<T>()).ToArray();
	}

	/// <summary>Language, sounds, the toast and the black backdrop every screen has.</summary>
	protected static Ingamealert Common()
	{
		// These statics persist between tests, so each test starts with them cleared.
		OnDemandLevels.IsOpened = gameConfigs.ismoreGamesShowing = FBMainMenu.IsFBPopupOpened = false;
		TargetBoard.IsHelpShowing = PopUpNavigator.isContinuedGame = false;
		Make("Language").AddComponent<languageSetup>();
		SoundsAndBackdrop();
		Ingamealert ia = Make("Alert", null, false).AddComponent<Ingamealert>();
		// Fill runs while the alert is inactive, so its text fields exist before activation runs
		// its startup code.
		Fill(ia);
		ia.gameObject.SetActive(true);
		return ia;
	}
}

public class BoosterPanelTests : BoosterScene
{
	TargetBoard tb;
	BoosterPanel bp;
	SelectedBoosterAnim sel;
	Ingamealert alert;

	/// <summary>
	/// Sets the coin balance and the same stock for all three pre-level boosters. It then builds
	/// the target page, store page, selection marks and buy panel, and shows the board's elements.
	/// </summary>
	void BuildMap(int coins, int stock = 0)
	{
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, coins);
		StoreManager.SET_BOOSTER1(stock);
		StoreManager.SET_BOOSTER2(stock);
		StoreManager.SET_BOOSTER3(stock);
		alert = Common();
		tb = Make("TargetBoard", null, false).AddComponent<TargetBoard>();
		tb.LS_TargetBoard = Page<TargetPage>("LS_TargetBoard", tb.transform);
		tb.LS_TargetBoard.gameObject.SetActive(true);
		tb.StorePage = Page<StorePageAnim>("StorePage", tb.transform).gameObject;
		Fill(tb);
		tb.StorePage.SetActive(true);
		tb.gameObject.SetActive(true);
		// Each booster gets a Plus child button, which the Plus helper finds by booster name.
		foreach (string b in new[] { "ColorBomb", "HR_Power", "VR_Power" })
			Btn("Plus", Make(b, tb.LS_TargetBoard.transform).transform);
		sel = Make("Selected", null, false).AddComponent<SelectedBoosterAnim>();
		Fill(sel);
		sel.gameObject.SetActive(true);
		bp = Page<BoosterPanel>("BoosterPanel");
		Fill(bp);
		Btn("BOOSTER_BUY", bp.transform);
		Btn("BPClose", bp.transform);
		bp.gameObject.SetActive(true);
		tb.ShowElements(1);
		EngineHost.Run(1f);
	}

	GameObject Plus(string booster)
	{
		return tb.LS_TargetBoard.transform.Find(booster).Find("Plus").gameObject;
	}

	GameObject[] Shown(int button)
	{
		// Rows are indexed by button number minus one. Each row holds the count label, the plus
		// image and the selection tick for that booster.
		return new[] { new[] { tb.Booster1_plustext, tb.BS_PlusImg1, sel.RightMark }, new[] { tb.Booster2_plustext, tb.BS_PlusImg2, sel.RightMark_H },
			new[] { tb.Booster3_plustext, tb.BS_PlusImg3, sel.RightMark_V } }[button - 1];
	}

	[Theory]
	[InlineData("ColorBomb", 200, "Booster1", 1)]
	[InlineData("HR_Power", 150, "Booster3", 2)]
	[InlineData("VR_Power", 150, "Booster2", 3)]
	public void PlusWithNoneInStockSellsThreeForCoins(string booster, int price, string key, int button)
	{
		BuildMap(500);
		// With 500 coins and no stock, tapping plus opens the panel showing that booster's price.
		Click(Plus(booster), 1f);
		Assert.True(bp.gameObject.activeSelf);
		Assert.Equal(price.ToString(), bp.PriceText.text);

		Click(GameObject.Find("BOOSTER_BUY"), 3f);
		Assert.Equal(500 - price, StoreManager.SHOWCOINS());
		// A purchase adds three and stores them under the listed key: HR_Power under Booster3 and
		// VR_Power under Booster2.
		Assert.Equal(3, PlayerPrefs.GetInt(key));
		Assert.Equal("3", Text(Shown(button)[0]));
		Assert.False(Shown(button)[1].activeSelf);
		Assert.Equal("Booster added", alert.Alerttext.text);
		Assert.False(bp.gameObject.activeSelf);
		Assert.True(tb.LS_TargetBoard.gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData("ColorBomb", 1)]
	[InlineData("HR_Power", 2)]
	[InlineData("VR_Power", 3)]
	public void PlusOnABoosterInStockTogglesItsSelection(string booster, int button)
	{
		BuildMap(500, 1);
		Click(Plus(booster), 1f);
		// The flags are listed as 1, 3, 2 so that each position matches the button order, where
		// HR_Power is button 2 and selects booster 3.
		int[] chosen = { StoreManager.isBooster1_selected, StoreManager.isBooster3_selected, StoreManager.isBooster2_selected };
		Assert.Equal(button, System.Array.IndexOf(chosen, 1) + 1);
		// Exactly one booster is selected, and a second tap on plus clears it without spending
		// coins.
		Assert.Equal(1, chosen.Sum());
		Assert.True(Shown(button)[2].activeSelf);
		Assert.False(bp.gameObject.activeSelf);
		Click(Plus(booster), 1f);
		Assert.Equal(0, StoreManager.isBooster1_selected + StoreManager.isBooster2_selected + StoreManager.isBooster3_selected);
		Assert.False(Shown(button)[2].activeSelf);
		Assert.Equal(500, StoreManager.SHOWCOINS());
	}

	[Theory]
	[InlineData(199, 0)]
	[InlineData(500, 2)]
	public void BuyWithTooFewCoinsOrStockLeftOpensTheStore(int coins, int stockBeforeBuy)
	{
		BuildMap(coins);
		Click(Plus("ColorBomb"), 1f);
		// Stock is set after the panel opens. Either 199 coins falls short of the 200 price, or 2
		// already in stock makes the buy button open the store instead.
		StoreManager.SET_BOOSTER1(stockBeforeBuy);
		Click(GameObject.Find("BOOSTER_BUY"), 2f);
		Assert.Equal(coins, StoreManager.SHOWCOINS());
		Assert.Equal(stockBeforeBuy, StoreManager.GET_BOOSTER1_SAVED());
		// Nothing is spent, and the store page takes the place of both the panel and the target
		// board.
		Assert.True(tb.StorePage.activeSelf);
		Assert.False(bp.gameObject.activeSelf);
		Assert.False(tb.LS_TargetBoard.gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ClosingThePanelBringsBackTheTargetBoard()
	{
		BuildMap(500);
		Click(Plus("VR_Power"), 1f);
		Click(GameObject.Find("BPClose"), 2f);
		Assert.False(bp.gameObject.activeSelf);
		Assert.True(tb.LS_TargetBoard.gameObject.activeSelf);
		Assert.Equal(500, StoreManager.SHOWCOINS());

		// SPClose is created here on demand. Its click hides the black backdrop and enables
		// LController.
		Click(Btn("SPClose"));
		Assert.False(tb.BlackImage.activeSelf);
		Assert.True(LController.isEnabled);
		Assert.Empty(EngineHost.Errors);
	}
}

public class BoosterStripTests : BoosterScene
{
	BoosterStrip strip;
	ExtraPack pack;
	GameManager gm;
	PopUpNavigator nav;
	BoosterLockPopup lockPopup;

	/// <summary>
	/// Sets the unlocked levels, coins, the eight stored pack counts and challenge mode. It then
	/// builds the board with its five piece types, the popup navigator, the buy board, the strip,
	/// the pack buttons and the lock popup.
	/// </summary>
	void BuildLevel(int levels, int[] packs, int coins = 500, bool challenge = false)
	{
		PlayerPrefs.SetInt(StoreManager.levelsUnlockedStr, levels);
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, coins);
		PlayerPrefsX.SetIntArray("powerPacks", packs);
		LController.ChallengeMode = challenge;
		Extrapack_btns.selectedPowerIs = "None";
		BackNavController.pageNavigationStr = string.Empty;
		Common();
		GameObject gmo = Make("GameManagerPanel", null, false);
		gm = gmo.AddComponent<GameManager>();
		gmo.AddComponent<WinningConditions>();
		gmo.AddComponent<AudioPlayer>();
		gm.pieceTypes = new PieceDefinition[] { gmo.AddComponent<PieceDefinition>(), gmo.AddComponent<HorizontalPiece>(),
			gmo.AddComponent<VerticalPiece>(), gmo.AddComponent<BombPiece>(), gmo.AddComponent<SpecialFive>() };
		gmo.SetActive(true);
		Make("TargetBoard").AddComponent<TargetBoard>();
		Label("messageTxt");
		Make("Listener").AddComponent<ListenerClass>();
		nav = Make("PopUpNavigator", null, false).AddComponent<PopUpNavigator>();
		Fill(nav);
		// The store background starts hidden so tests can tell when a failed purchase opens it.
		nav.purchase_store_bg.SetActive(false);
		nav.gameObject.SetActive(true);

		Buyboardpage buy = Page<Buyboardpage>("BuyBoardNew");
		buy.powerHighlights = Labels<Transform>("High", buy.transform, 5).Select(t => t.gameObject).ToArray();
		for (int i = 1; i <= 5; i++)
			Btn("Boosterbutton" + i, buy.transform);
		buy.gameObject.SetActive(true);
		strip = Make("BoosterStrip", null, false).AddComponent<BoosterStrip>();
		strip.buyConformBox = buy.gameObject;
		Fill(strip);
		Make("Hammer", strip.lolipopanim.transform).AddComponent<AnimFalse>();
		strip.gameObject.SetActive(true);

		pack = Make("BoosterPanel", null, false).AddComponent<ExtraPack>();
		pack.specialPacks_txt = Labels<TextMesh>("Count", pack.transform, 8);
		// The test data treats this creation order as the stored pack index: LOLYPOP 0, MAGICBALL
		// 1, CHOCO_PLUS_PWR 4, FREESWITCH 5 and CHOCOGRID 6.
		foreach (string n in new[] { StoreManager.LOLYPOP, StoreManager.MAGICBALL, StoreManager.ROCKET_H, StoreManager.ROCKET_V,
			StoreManager.CHOCO_PLUS_PWR, StoreManager.FREESWITCH, StoreManager.CHOCOGRID, StoreManager.COLORCHANGER })
			Make(n, pack.transform).AddComponent<Extrapack_btns>();
		pack.gameObject.SetActive(true);
		Btn("Boo_Conf_Yes");
		Btn("Boo_Conf_No");

		lockPopup = Make("BoosterLockPopup", null, false).AddComponent<BoosterLockPopup>();
		lockPopup.LockBooster = Labels<Transform>("Lock", lockPopup.transform, 5).Select(t => t.gameObject).ToArray();
		lockPopup.BoosterName = Labels<TextMesh>("Name", lockPopup.transform, 5);
		lockPopup.UnlockText = Labels<TextMesh>("Unlock", lockPopup.transform, 5);
		lockPopup.gameObject.SetActive(true);
		EngineHost.Run(0.5f);
	}

	GameObject StripBtn(string name)
	{
		return pack.transform.Find(name).gameObject;
	}

	int Lit()
	{
		// Counts active children whose names start with "high"; one armed booster should light
		// exactly one.
		return strip.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("high") && t.gameObject.activeSelf);
	}

	GameObject Tile(int x, int y)
	{
		return gm.board[x, y].piece.thisPiece;
	}

	[Theory]
	[InlineData(StoreManager.LOLYPOP, 0)]
	[InlineData(StoreManager.MAGICBALL, 1)]
	[InlineData(StoreManager.CHOCO_PLUS_PWR, 4)]
	[InlineData(StoreManager.CHOCOGRID, 6)]
	public void ArmedBoosterIsSpentOnTheTappedTile(string booster, int slot)
	{
		int[] packs = new int[8];
		packs[slot] = 2;
		BuildLevel(10, packs);
		Assert.Equal("2", pack.specialPacks_txt[slot].text);
		// Arming a booster that has 2 in stock lights its highlight without spending anything.
		Click(StripBtn(booster));
		Assert.Equal(1, Lit());

		GameObject tile = Tile(3, 3);
		// Three seconds lets the booster effect finish, after which the tile must be destroyed or
		// hidden.
		Click(tile, 3f);
		Assert.False(tile && tile.activeSelf);
		// Stock drops from 2 to 1 in memory, in saved prefs and on the label. The selection
		// returns to None and no move is spent.
		Assert.Equal(1, ExtraPack.powerPacks[slot]);
		Assert.Equal(1, PlayerPrefsX.GetIntArray("powerPacks", 0, 8)[slot]);
		Assert.Equal("1", pack.specialPacks_txt[slot].text);
		Assert.Equal(0, Lit());
		Assert.Equal("None", Extrapack_btns.selectedPowerIs);
		Assert.True(WinningConditions.obj.score > 0);
		Assert.Equal(20, WinningConditions.obj.allowedMoves);
		// Only the lollipop shows the hammer animation, which hides itself a second after
		// showHammerEffect is sent.
		Assert.Equal(slot == 0, strip.lolipopanim.activeSelf);

		strip.lolipopanim.transform.Find("Hammer").gameObject.SendMessage("showHammerEffect");
		EngineHost.Run(1f);
		Assert.False(strip.lolipopanim.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(0, false, "")]
	[InlineData(1, false, "LF")]
	[InlineData(6, false, "LFC")]
	[InlineData(8, false, "LFCG")]
	[InlineData(10, false, "LFCGM")]
	[InlineData(0, true, "LFCGM")]
	public void StripUnlocksBoostersByLevelsOrChallenge(int levels, bool challenge, string open)
	{
		BuildLevel(levels, new int[8], challenge: challenge);
		// Builds one letter per enabled booster. R is never expected, since no case here unlocks
		// either rocket or the colour changer.
		string got = string.Concat(new[] { BoosterStrip.LolyPopEnabled ? "L" : "", BoosterStrip.FreeSwitchEnabled ? "F" : "", BoosterStrip.ChacoPlusEnabled ? "C" : "",
			BoosterStrip.ChacoGridEnabled ? "G" : "", BoosterStrip.MagicStickEnabled ? "M" : "", BoosterStrip.RocketHEnabled || BoosterStrip.RocketVEnabled || BoosterStrip.ColorChangerEnabled ? "R" : "" });
		Assert.Equal(open, got);
		// The magic stick's disabled background is shown exactly while M is locked.
		Assert.Equal(!open.Contains('M'), strip.icon2_bg_disabled.activeSelf);
	}

	[Theory]
	[InlineData(StoreManager.MAGICBALL, 3, "Unlocks at level 9")]
	[InlineData(StoreManager.CHOCO_PLUS_PWR, 1, "Unlocks at level 5")]
	[InlineData(StoreManager.CHOCOGRID, 2, "Unlocks at level 7")]
	public void LockedStripBoosterShowsItsUnlockLevel(string booster, int slot, string text)
	{
		// Only one level is unlocked, so magic ball, choco plus and choco grid are still locked
		// even though each has a stock of 3.
		BuildLevel(1, new[] { 0, 3, 0, 0, 3, 0, 3, 0 });
		Click(StripBtn(booster));
		// Lock popup rows use their own order (choco plus 1, choco grid 2, magic ball 3), which
		// differs from the pack indices.
		Assert.True(lockPopup.LockBooster[slot].activeSelf);
		Assert.Equal(text, lockPopup.UnlockText[slot].text);
		Assert.True(GameManager.gamePaused);
		// The popup pauses the game, then closes itself and resumes play within 1.5 seconds.
		EngineHost.Run(1.5f);
		Assert.False(lockPopup.gameObject.activeSelf);
		Assert.False(GameManager.gamePaused);
	}

	[Fact]
	public void SecondTapDisarmsAndTileThenSpendsNothing()
	{
		BuildLevel(10, new[] { 2, 2, 0, 0, 0, 0, 0, 0 });
		Click(StripBtn(StoreManager.MAGICBALL));
		// Arming another booster moves the single highlight, and tapping the armed one again
		// disarms it.
		Click(StripBtn(StoreManager.LOLYPOP));
		Assert.False(strip.highlight_magicstick.activeSelf);
		Assert.True(strip.highlight_loly.activeSelf);
		Click(StripBtn(StoreManager.LOLYPOP));
		Assert.False(strip.highlight_loly.activeSelf);
		Assert.Equal("None", Extrapack_btns.selectedPowerIs);

		GameObject tile = Tile(2, 2);
		Click(tile, 1.5f);
		Assert.True(tile);
		// The tapped tile survives and both stocks stay at 2.
		Assert.Equal(new[] { 2, 2 }, ExtraPack.powerPacks.Take(2));
	}

	[Theory]
	[InlineData("Boo_Conf_Yes", 500, 3, 400, false)]
	[InlineData("Boo_Conf_Yes", 99, 0, 99, true)]
	[InlineData("Boo_Conf_No", 500, 0, 500, false)]
	public void EmptyStripBoosterOffersAPackForCoins(string answer, int coins, int stock, int left, bool storeOpens)
	{
		BuildLevel(10, new int[8], coins);
		// Chocogrid is index 6 in stock but row 2 among the buy board highlights.
		Click(StripBtn(StoreManager.CHOCOGRID));
		Assert.True(strip.buyConformBox.activeSelf);
		Assert.True(Buyboardpage.obj.powerHighlights[2].activeSelf);
		Assert.True(GameManager.gamePaused);

		Click(GameObject.Find(answer), 1f);
		// Yes with 500 coins buys 3 for 100, leaving 400. Yes with 99 coins buys nothing, opens
		// the store and keeps the game paused. No changes nothing and resumes play.
		Assert.Equal(stock, ExtraPack.powerPacks[6]);
		Assert.Equal(stock, PlayerPrefsX.GetIntArray("powerPacks", 0, 8)[6]);
		Assert.Equal(left, StoreManager.SHOWCOINS());
		// An empty pack shows "+" instead of a count.
		Assert.Equal(stock > 0 ? "3" : "+", pack.specialPacks_txt[6].text);
		Assert.Equal("None", Extrapack_btns.selectedPowerIs);
		Assert.False(strip.buyConformBox.activeSelf);
		Assert.Equal(storeOpens, nav.purchase_store_bg.activeSelf);
		Assert.Equal(storeOpens, GameManager.gamePaused);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 4)]
	[InlineData(3, 6)]
	[InlineData(4, 1)]
	[InlineData(5, 5)]
	public void BuyBoardButtonBuysItsListedBooster(int button, int slot)
	{
		// Whichever booster opened the buy board, each numbered button buys 3 of its own pack for
		// 100 coins. Button 1 buys index 0, button 2 index 4, button 3 index 6, button 4 index 1
		// and button 5 index 5.
		BuildLevel(10, new int[8]);
		Click(StripBtn(StoreManager.LOLYPOP));
		Click(GameObject.Find("Boosterbutton" + button), 1f);
		Assert.Equal(3, ExtraPack.powerPacks[slot]);
		// The sum check shows that only the listed pack grew.
		Assert.Equal(3, ExtraPack.powerPacks.Sum());
		Assert.Equal("3", pack.specialPacks_txt[slot].text);
		Assert.Equal(400, StoreManager.SHOWCOINS());
		Assert.False(strip.buyConformBox.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BuyBoardWithTooFewCoinsOpensStoreAndOffersAgainAfterIt()
	{
		BuildLevel(10, new int[8], 50);
		Click(StripBtn(StoreManager.LOLYPOP));
		Click(GameObject.Find("Boosterbutton1"), 1f);
		Assert.True(nav.purchase_store_bg.activeSelf);
		Assert.False(strip.buyConformBox.activeSelf);
		// Closing the store returns to the buy board with the lollipop row still highlighted and
		// nothing spent.
		Click(Btn("PUR_Close"), 1f);
		Assert.True(strip.buyConformBox.activeSelf);
		Assert.True(Buyboardpage.obj.powerHighlights[0].activeSelf);
		Assert.Equal(0, ExtraPack.powerPacks[0]);
		Assert.Equal(50, StoreManager.SHOWCOINS());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FreeSwitchSwapsWithoutAMatchAndSpendsOne()
	{
		BuildLevel(10, new[] { 0, 0, 0, 0, 0, 2, 0, 0 });
		Click(StripBtn(StoreManager.FREESWITCH));
		// Presses on (0,0) and enters (1,0) with no release; one second of play completes the free
		// swap.
		Tile(0, 0).SendMessage("OnMouseDown");
		Tile(1, 0).SendMessage("OnMouseEnter");
		EngineHost.Run(1f);
		Assert.Equal(1, ExtraPack.powerPacks[5]);
		Assert.Equal("1", pack.specialPacks_txt[5].text);
		// The swap still costs a move, taking 20 down to 19. It also spends one of the two free
		// switches, after which the highlight is off.
		Assert.Equal(19, WinningConditions.obj.allowedMoves);
		Assert.False(strip.hightlight_freeswitch.activeSelf);
		// One switch remains, so tapping again re-arms it.
		Click(StripBtn(StoreManager.FREESWITCH));
		Assert.Equal(StoreManager.FREESWITCH, Extrapack_btns.selectedPowerIs);
		Assert.Empty(EngineHost.Errors);
	}
}

// The daily spin wheel, from "SpinWheelBtn" and a click on Spinit to the paid coins.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class SpinWheelTests : SceneTest
{
	Spinit spin;
	GameObject page, wheel, black, piece;

	/// <summary>
	/// Builds the map with the spin wheel page over it and then opens the page; coins is the
	/// starting balance.
	/// </summary>
	void Build(int coins)
	{
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, coins);
		// spincount is static and is reset here, so the first spin of each test counts as the
		// first.
		Spinit.spincount = 0;
		GameObject audio = Make("Audio", null, false);
		// PlayMusicDefault is set before activation, so the RPlayer's Awake and Start already see
		// it.
		audio.AddComponent<RPlayer>().PlayMusicDefault = false;
		audio.SetActive(true);
		// black, map and piece let the tests check that the open page shows the backdrop and hides
		// the map (piece inactive), and that closing reverses both.
		black = Make("Black", null, false);
		Make("Board").AddComponent<TargetBoard>().BlackImage = black;
		GameObject map = Make("Map", null, false);
		piece = Make("Piece", map.transform);
		Make("LC").AddComponent<LController>().map = map.AddComponent<LevelSelection>();
		page = Make("SpinWheelPage", null, false);
		SpinWheelAnim anim = page.AddComponent<SpinWheelAnim>();
		anim.SpinBtn = Make("SpinBtn", page.transform);
		anim.CloseBtn = Make("Spin_Close", page.transform);
		anim.CloseBtn.AddComponent<onMouseDownFun>();
		Dailynew daily = page.AddComponent<Dailynew>();
		// A maintime of 24 pairs with the 24 h 30 s age set in the daily reset test, and testnew
		// names the "SpinStarted" pref that test writes.
		daily.maintime = 24;
		daily.testnew = "SpinStarted";
		wheel = Make("Wheel", page.transform);
		wheel.AddComponent<Calc>().wheel = wheel.transform;
		spin = Make("Spinit", page.transform).AddComponent<Spinit>();
		spin.SpinWheel = wheel;
		spin.BetAmount = Label("BetAmount", page.transform);
		spin.TotalMoney = Label("TotalMoney", page.transform);
		spin.GetNo = Label("GetNo", page.transform);
		spin.GetCoins = Label("GetCoins", page.transform);
		page.SetActive(true);
		EngineHost.Step();
		// If the scene has no spin wheel button, Click makes one.
		Click("SpinWheelBtn");
	}

	/// <summary>
	/// Clicks the active object of that name, or makes one with onMouseDownFun when Find returns
	/// nothing, then runs 0.3 s for the reaction.
	/// </summary>
	static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		if (!go)
		{
			go = Make(name);
			go.AddComponent<onMouseDownFun>();
		}
		EngineHost.Click(go);
		EngineHost.Run(0.3f);
	}

	// The multiplier of part i of the wheel (45 degrees each), line i of wheel.txt.
	static float Part(int i)
	{
		// wheel.txt must have exactly 8 lines, one per 45° part, and they are parsed with the
		// invariant culture so a decimal point reads the same under any machine locale.
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "wheel.txt"));
		Assert.Equal(8, lines.Length);
		return float.Parse(lines[i], CultureInfo.InvariantCulture);
	}

	// Spins and returns the multiplier of the part under the stopped angle.
	float Spin()
	{
		// 10 s is long enough for the spin to stop; eulerAngles.z lies in [0, 360), so dividing by
		// 45 and truncating gives parts 0 to 7, e.g. 100° gives 2.2, which is part 2.
		EngineHost.Click(spin.gameObject);
		EngineHost.Run(10f);
		return Part((int)(wheel.transform.eulerAngles.z / 45f));
	}

	[Fact]
	public void SpinWheelShowsSpinsPaysAndCloses()
	{
		Build(100);
		Assert.True(page.activeSelf && black.activeSelf && !piece.activeSelf);
		Assert.Equal("Free", Text(spin.BetAmount));
		// The first spin is free and pays as a bet of 5: with m = 2, 100 + 10 = 110. The second
		// costs 5 and pays (int)(5 m), so m = 0 loses 5 and GetCoins shows "000".
		float m = Spin();
		Assert.Equal(m.ToString(), Text(spin.GetNo));
		int coins = 100 + (int)(5 * m);
		Assert.Equal(coins, StoreManager.SHOWCOINS());
		Assert.Equal(coins.ToString(), Text(spin.TotalMoney));
		m = Spin();
		coins += (int)(5 * m) - 5;
		Assert.Equal(coins, StoreManager.SHOWCOINS());
		Assert.Equal(m == 0 ? "000" : " " + (int)(5 * m), Text(spin.GetCoins));
		Click("Spin_Close");
		EngineHost.Run(1.5f);
		Assert.True(!page.activeSelf && !black.activeSelf && piece.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpinWheelFirstSpinIsFreeAndPaysAsTheLowestBet()
	{
		Build(0);
		// Before the first spin, Spin_Plus changes nothing: the bet stays "Free" and betAmount
		// stays 0; after the spin SpinCount is 1 and the bet shows 5.
		Click("Spin_Plus");
		Assert.Equal("Free", Text(spin.BetAmount));
		Assert.Equal(0, Spinit.betAmount);
		float m = Spin();
		Assert.Equal((int)(5 * m), StoreManager.SHOWCOINS());
		Assert.Equal(1, PlayerPrefs.GetInt("SpinCount"));
		Assert.Equal("5", Text(spin.BetAmount));
	}

	/// <summary>
	/// After the free spin, bets step by 5 between 5 and 20: one Spin_Plus gives 10, five stop at
	/// 20, two Buttonplus give 15, and minus presses from 5 stay at 5.
	/// </summary>
	[Theory]
	[InlineData("Spin_Plus", 1, 10)]
	[InlineData("Spin_Plus", 5, 20)]
	[InlineData("Buttonplus", 2, 15)]
	[InlineData("Spin_Minus", 2, 5)]
	[InlineData("Buttonminus", 1, 5)]
	public void SpinWheelBetStaysWithin5To20(string button, int presses, int bet)
	{
		Build(100);
		Spin();
		// Buttonplus and Buttonminus are separate components, so their objects are made here
		// before Click looks them up.
		if (button == "Buttonplus")
			Make(button).AddComponent<Buttonplus>();
		else if (button == "Buttonminus")
			Make(button).AddComponent<Buttonminus>();
		for (int i = 0; i < presses; i++)
			Click(button);
		Assert.Equal(bet.ToString(), Text(spin.BetAmount));
		int before = StoreManager.SHOWCOINS();
		float m = Spin();
		// A paid spin takes the bet and pays (int)(bet × m); e.g. from 110 with bet 15 and m =
		// 1.5, 110 − 15 + 22 = 117.
		Assert.Equal(before - bet + (int)(bet * m), StoreManager.SHOWCOINS());
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Unity stores −10° as 350°, which falls in part 7; 200° gives 4.4, which is part 4.
	/// </summary>
	[Theory]
	[InlineData(10f, 0)]
	[InlineData(100f, 2)]
	[InlineData(200f, 4)]
	[InlineData(-10f, 7)]
	public void SpinWheelStoppedAngleGivesItsPart(float z, int part)
	{
		Build(100);
		wheel.transform.Rotate(0, 0, z);
		Assert.Equal(Part(part), Calc.obj.getvalues());
	}

	[Fact]
	public void SpinWheelDailyResetMakesTheNextSpinFreeAndRestartsTheDay()
	{
		// A later launch: the wheel was spun 3 times, the day began 24 h 30 s ago.
		DateTime start = DateTime.Now.AddHours(-24).AddSeconds(-30);
		// The stored start is older than a day, so Build sees the reset: the next spin is free
		// again even with SpinCount 3, and the stored date and hour move to now.
		PlayerPrefs.SetString("SpinStarted", "ok");
		PlayerPrefs.SetString("test", "false");
		PlayerPrefs.SetInt("SpinCount", 3);
		PlayerPrefs.SetInt("Year", start.Year);
		PlayerPrefs.SetInt("Month", start.Month);
		PlayerPrefs.SetInt("Date", start.Day);
		PlayerPrefs.SetInt("Hour", start.Hour);
		PlayerPrefs.SetInt("Minute", start.Minute);
		PlayerPrefs.SetInt("Second", start.Second);
		Build(100);
		Assert.Equal("Free", Text(spin.BetAmount));
		float m = Spin();
		Assert.Equal(100 + (int)(5 * m), StoreManager.SHOWCOINS());
		Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("Date"));
		Assert.Equal(DateTime.Now.Hour, PlayerPrefs.GetInt("Hour"));
		Assert.Empty(EngineHost.Errors);
	}
}

// The lives refill timer, buying lives with coins, and a life for a rewarded video.
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Shared setup for the lives tests: it stores the lives, the refill counter and the coins in
/// PlayerPrefs, then builds the alert, store, lives page and top bar that read them.
/// </summary>
public abstract class LivesScene : SceneTest
{
	/// <summary>
	/// Handles kept so the tests can read labels and check which pages are open after clicks.
	/// </summary>
	protected GameObject livesLabel, timerLabel, alertText, page, store, closeBtn;

	/// <summary>The level map's top bar, lives page and store, as the scene holds them.</summary>
	protected void Build(int lives, double secondsAgo, int coins = 0)
	{
		// The prefs are written before any component is made, because the lives logic reads them
		// while the scene wakes.
		PlayerPrefs.SetInt("GameLifes", lives);
		// The counter start is stored as text from DateTime.ToString, and CounterAgo reads it back
		// with DateTime.Parse; secondsAgo sets how far into refill periods the player already is.
		PlayerPrefs.SetString("CounterTime", DateTime.Now.AddSeconds(-secondsAgo).ToString());
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, coins);
		// Static navigation state is cleared so a page path left by an earlier test does not take
		// effect in this one.
		BackNavController.pageNavigationStr = string.Empty;
		Make("Language").AddComponent<languageSetup>();
		Make("Configs").AddComponent<gameConfigs>();
		SoundsAndBackdrop();
		GameObject al = Make("Alert", null, false);
		Ingamealert ia = al.AddComponent<Ingamealert>();
		ia.Alerttext = (alertText = Label("AlertText", al.transform)).GetComponent<TextMesh>();
		ia.Title = Label("AlertTitle", al.transform).GetComponent<TextMesh>();
		al.SetActive(true);

		GameObject tbo = Make("TargetBoard", null, false);
		TargetBoard tb = tbo.AddComponent<TargetBoard>();
		tb.BlackImage = Make("BlackImage", tbo.transform);
		// The store page belongs to the target board; tests that lack coins expect this page to
		// open.
		store = tb.StorePage = Make("StorePage", tbo.transform, false);
		store.AddComponent<StorePageAnim>().btns = new GameObject[0];
		store.SetActive(true);
		tbo.SetActive(true);

		page = Make("LivesPage", null, false);
		closeBtn = Make("Closeit", page.transform);
		closeBtn.AddComponent<Closeit>();
		// Refill1 and Refill2 are the two purchase buttons; in the tests below, type2 costs 75
		// coins and type1 costs 375.
		Make("Refill1", page.transform).AddComponent<RefillLives>().thisType = RefillLives.RefillType.type1;
		Make("Refill2", page.transform).AddComponent<RefillLives>().thisType = RefillLives.RefillType.type2;
		page.AddComponent<GetMoreLifeAnim>().btns = new GameObject[0];
		page.SetActive(true);
		Make("Buttonlives").AddComponent<Buttonlives>();

		GameObject bar = Make("TopBar", null, false);
		livesLabel = Label("LivesText", bar.transform);
		timerLabel = Label("TimerText", bar.transform);
		UpdateLives ul = bar.AddComponent<UpdateLives>();
		ul.LivesTexts = new[] { livesLabel };
		ul.TimerTexts = new[] { timerLabel };
		bar.SetActive(true);
		// Running a tenth of a second lets every component wake and the top bar draw its first
		// lives and timer text.
		EngineHost.Run(0.1f);
	}

	protected static int Lives() { return PlayerPrefs.GetInt("GameLifes"); }

	/// <summary>
	/// Seconds from the stored counter start until now; the lives code moves that start forward
	/// whenever it gives back lives.
	/// </summary>
	protected static double CounterAgo()
	{
		return (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("CounterTime"))).TotalSeconds;
	}
}

public class LivesTimerTests : LivesScene
{
	[Fact]
	public void AwakeGivesBackLivesEarnedWhileAwayAndCountsDown()
	{
		// 2000 seconds is two whole 900-second periods plus 200 seconds, so 2 lives become 4 and
		// the counter start moves to about 200 seconds ago.
		Build(2, 2000);
		Assert.Equal(4, Lives());
		Assert.Equal("4", Text(livesLabel));
		Assert.InRange(CounterAgo(), 199, 202);
		// 900 minus 200 leaves 700 seconds, or 11:40 on the timer; the earlier values allow for
		// time passing while the test runs.
		Assert.Contains(Text(timerLabel), new[] { "11 : 38", "11 : 39", "11 : 40" });
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Each row gives the starting lives, the seconds since the counter start and the expected
	/// lives; only the sign of the last value is read, and a negative one means the timer must say
	/// Full.
	/// </summary>
	[Theory]
	[InlineData(4, 898, 4, 1)]
	[InlineData(1, 2700, 4, 0)]
	[InlineData(3, 5000, 5, -1)]
	public void OnlyWholePeriodsCountAndLivesStopAtFive(int lives, int ago, int expected, int periods)
	{
		Build(lives, ago);
		Assert.Equal(expected, Lives());
		// When not full, the counter start must have moved forward by one period for each life
		// given back; 2700 seconds from 1 life is exactly three periods, giving 4 lives and
		// leaving the start at about now.
		if (periods < 0)
			Assert.Equal("Full", Text(timerLabel));
		else
			Assert.InRange(CounterAgo(), ago - CountTimer.TimeToGetLife * (expected - lives) - 1, ago - CountTimer.TimeToGetLife * (expected - lives) + 2);
	}

	[Fact]
	public void ALifeReturnsWhenItsPeriodEnds()
	{
		Build(3, 0);
		EngineHost.Run(1f);
		Assert.Equal(3, Lives());
		// Moving the live counter one second past a period makes the next frames give back one
		// life and start a fresh 15-minute countdown.
		CountTimer.Instance.CounterTime = DateTime.Now.AddSeconds(-901);
		EngineHost.Run(0.6f);
		Assert.Equal(4, Lives());
		Assert.Contains(Text(timerLabel), new[] { "14 : 59", "15 : 00" });
	}

	[Fact]
	public void DecreaseLiveStartsTheCountdownOnlyFromFull()
	{
		// From full lives the timer shows Full and does not count.
		Build(5, 0);
		Assert.Equal("Full", Text(timerLabel));
		PlayerPrefs.SetString("CounterTime", DateTime.Now.AddSeconds(-600).ToString());
		// Spending a life at full restarts the counter from now and ignores the 600-second-old
		// start stored just before.
		CountTimer.Instance.DecreaseLive();
		EngineHost.Run(0.6f);
		Assert.Equal(4, Lives());
		Assert.InRange(CounterAgo(), 0, 2);
		Assert.Contains(Text(timerLabel), new[] { "14 : 59", "15 : 00" });
		// Below full, spending another life keeps the running counter, so the start stays about
		// 600 seconds ago.
		PlayerPrefs.SetString("CounterTime", DateTime.Now.AddSeconds(-600).ToString());
		CountTimer.Instance.DecreaseLive();
		Assert.Equal(3, Lives());
		Assert.InRange(CounterAgo(), 599, 602);
	}

	/// <summary>
	/// Each row is hours since the unlimited purchase, the stored window length (0 means none is
	/// stored) and whether the purchase is still in force.
	/// </summary>
	[Theory]
	[InlineData(1, 6, true)]
	[InlineData(7, 6, false)]
	[InlineData(23, 0, true)]
	[InlineData(25, 0, false)]
	public void NothingIsSpentInsideTheUnlimitedWindow(int hoursAgo, int hours, bool inside)
	{
		Build(5, 0);
		PlayerPrefs.SetString(StoreManager.PURCHASE_UNLIMITEDLIVES, DateTime.Now.AddHours(-hoursAgo).ToString());
		// With no length stored, the rows show the purchase still holding after 23 hours but not
		// after 25.
		if (hours > 0)
			PlayerPrefs.SetInt(StoreManager.timeForUnlimitedLives, hours);
		CountTimer.Instance.DecreaseLive();
		Assert.Equal(inside ? 5 : 4, Lives());
		// Inside the window the life is kept and the purchase record stays; once the window has
		// passed, a life is spent and the record is deleted.
		Assert.Equal(inside, PlayerPrefs.HasKey(StoreManager.PURCHASE_UNLIMITEDLIVES));
	}

	[Fact]
	public void AClaimAddsTwoLives()
	{
		// The static event is cleared first, so only the handler added during Build runs when it
		// is raised.
		GameConfigs2015.ClaimedSuccessEvent = null;
		Build(2, 0);
		GameConfigs2015.ClaimedSuccessEvent();
		Assert.Equal(4, Lives());
		Assert.Equal("4", Text(livesLabel));
		// A second claim from 4 lives stops at 5, so lives never pass five.
		GameConfigs2015.ClaimedSuccessEvent();
		Assert.Equal(5, Lives());
		Assert.Empty(EngineHost.Errors);
	}
}

public class LivesRefillTests : LivesScene
{
	[Fact]
	public void BuyFiveLivesForSeventyFiveCoins()
	{
		// With 1 life and 100 coins, Refill2 takes 75 coins, fills lives to 5, shows the alert and
		// closes the page.
		Build(1, 0, 100);
		Click(GameObject.Find("Buttonlives"), 1f);
		Assert.True(page.activeSelf);
		Click(GameObject.Find("Refill2"), 1f);
		Assert.Equal(5, Lives());
		Assert.Equal(25, StoreManager.SHOWCOINS());
		Assert.Equal("Lives Added", Text(alertText));
		Assert.False(page.activeSelf);
		Assert.False(PlayerPrefs.HasKey(StoreManager.PURCHASE_UNLIMITEDLIVES));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheUnlimitedPackStartsASixHourWindow()
	{
		// 400 coins minus 375 leaves 25; this pack stores a 6-hour window instead of adding lives.
		Build(1, 0, 400);
		Click(GameObject.Find("Buttonlives"), 1f);
		Click(GameObject.Find("Refill1"), 1f);
		Assert.Equal(25, StoreManager.SHOWCOINS());
		Assert.Equal(6, PlayerPrefs.GetInt(StoreManager.timeForUnlimitedLives));
		CountTimer.Instance.DecreaseLive();
		Assert.Equal(5, Lives());
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Each row gives one coin less than the button's price, so the purchase fails.
	/// </summary>
	[Theory]
	[InlineData("Refill2", 74)]
	[InlineData("Refill1", 374)]
	public void TooFewCoinsClosesThePageAndOpensTheStore(string button, int coins)
	{
		Build(2, 0, coins);
		// The plus button is a second way into the lives page, besides Buttonlives.
		Make("LifesPlus").AddComponent<onMouseDownFun>();
		Click(GameObject.Find("LifesPlus"), 1f);
		Assert.True(page.activeSelf);
		Assert.False(store.activeSelf);
		Click(GameObject.Find(button), 1f);
		Assert.False(page.activeSelf);
		Assert.True(store.activeSelf);
		Assert.Equal(2, Lives());
		Assert.Equal(coins, StoreManager.SHOWCOINS());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FullLivesOnlyShowAnAlertAndTheCloseButtonClosesThePage()
	{
		Build(5, 0, 400);
		Click(GameObject.Find("Buttonlives"), 1f);
		Click(GameObject.Find("Refill1"), 1f);
		// At five lives the purchase only shows this alert; no coins are taken and the page stays
		// open.
		Assert.Equal("Lifes Aleady full", Text(alertText));
		Assert.Equal(400, StoreManager.SHOWCOINS());
		Assert.True(page.activeSelf);
		Click(closeBtn, 1f);
		Assert.False(page.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}
}

public class LivesVideoTests : LivesScene
{
	/// <summary>
	/// A finished video adds one life unless lives are already at five.
	/// </summary>
	[Theory]
	[InlineData(3, 4)]
	[InlineData(5, 5)]
	public void AFinishedVideoAddsALifeAndRestsTheButton(int lives, int expected)
	{
		// The static ad fields decide that the ad is ready and how it ends before the button is
		// clicked.
		Advertisement.HostReady = true;
		Advertisement.HostResult = ShowResult.Finished;
		Build(lives, 0);
		GameObject btn = Make("VideoBtn");
		BoxCollider box = btn.AddComponent<BoxCollider>();
		btn.AddComponent<onMouseDownFun>();
		Click(btn, 1f);
		Assert.Equal(expected, Lives());
		// The button's collider is turned off right after the reward and turned back on within the
		// following 20 seconds.
		Assert.False(box.enabled);
		EngineHost.Run(20f);
		Assert.True(box.enabled);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// A skipped video leaves the lives unchanged and shows this alert.
	/// </summary>
	[Fact]
	public void ASkippedVideoSaysNoLifeWasAdded()
	{
		Advertisement.HostReady = true;
		Advertisement.HostResult = ShowResult.Skipped;
		Build(3, 0);
		GameObject btn = Make("VideoBtn");
		btn.AddComponent<BoxCollider>();
		btn.AddComponent<onMouseDownFun>();
		Click(btn, 1f);
		Assert.Equal(3, Lives());
		Assert.Equal("You skipped...life not added", Text(alertText));
		Assert.Empty(EngineHost.Errors);
	}
}

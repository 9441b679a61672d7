// The coins store, in-app purchases, store events and the discount offer.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Base for the store tests: it builds the coins bar and billing manager and the map's store page,
/// and destroys every billing manager at the end.
/// </summary>
public abstract class StoreScene : SceneTest, IDisposable
{
	protected GameObject store, black, coins;
	protected TargetBoard tb;
	/// <summary>
	/// This holds every manager Common makes, across scene loads, so that all of them are destroyed
	/// at the end.
	/// </summary>
	readonly List<InAppPurchaseManager> managers = new List<InAppPurchaseManager>();

	// The billing events are static: destroying the managers runs OnDestroy, which lets go of them.
	void IDisposable.Dispose()
	{
		foreach (InAppPurchaseManager m in managers)
			UnityEngine.Object.Destroy(m);
		// Object.Destroy takes effect at the end of the frame, so one Step runs the managers'
		// OnDestroy before the base cleanup; Dispose() here binds to the inherited public method,
		// since an explicit implementation can't be called by its simple name.
		EngineHost.Step();
		Dispose();
	}

	/// <summary>Sounds, backdrop, the coins label with its listener and the billing manager.</summary>
	protected void Common()
	{
		// The tests read the coin count from the "totalcoins" label, with ListenerClass on its
		// parent bar.
		SoundsAndBackdrop();
		GameObject bar = Make("TopBar");
		coins = Label("totalcoins", bar.transform);
		bar.AddComponent<ListenerClass>();
		managers.Add(Make("Billing").AddComponent<InAppPurchaseManager>());
	}

	/// <summary>The level map: its target board with the store and discount pages.</summary>
	protected void LevelSelection(string scene)
	{
		// Used as SceneBuilder, this builds only for LevelSelection; any other scene name, such as
		// Menu, builds nothing here.
		if (scene != "LevelSelection")
			return;
		Common();
		Make("Configs").AddComponent<gameConfigs>();
		// DIscountShowing is static and is reset here, so a value left by an earlier test does not
		// carry into this map.
		TargetBoard.DIscountShowing = false;
		// The board stays inactive until StorePage and BlackImage are assigned.
		GameObject go = Make("TargetBoard", null, false);
		tb = go.AddComponent<TargetBoard>();
		store = Page<StorePageAnim>("StorePage").gameObject;
		tb.StorePage = store;
		black = tb.BlackImage = Make("BlackImage", null, false);
		go.SetActive(true);
		store.SetActive(true);
		Btn("CoinsPlus");
		Btn("LS_PUR_Close", store.transform);
		Btn("buy_4.99", store.transform);
		Btn("NewOfferBtn1", store.transform);
		// Buy1 to Buy6 line up with allSkus by index: the purchase test strips "Buy" and subtracts
		// 1.
		for (int i = 1; i <= 6; i++)
			Btn("Buy" + i, store.transform);
	}
}

public class StorePageTests : StoreScene
{
	[Fact]
	public void StoreOnTheMapOpensCreditsAndCloses()
	{
		EngineHost.SceneBuilder = LevelSelection;
		EngineHost.LoadScene("LevelSelection");
		Assert.False(store.activeSelf);

		Click(GameObject.Find("CoinsPlus"));
		Assert.True(store.activeSelf);
		Assert.True(black.activeSelf);
		// buy_4.99 is credited right away without TestMarkPaid, unlike the Buy buttons.
		Click(GameObject.Find("buy_4.99"));
		Assert.Equal(135, StoreManager.SHOWCOINS());
		Assert.Equal("135", Text(coins));
		Click(GameObject.Find("LS_PUR_Close"), 0.6f);

		Assert.False(store.activeSelf);
		Assert.False(black.activeSelf);
		// Closing must also give input back to the map, with LController.isEnabled true again.
		Assert.True(LController.isEnabled);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData("PUR_Close")]
	[InlineData("LS_PUR_Close")]
	public void StoreInGameOpensAndCloses(string close)
	{
		// In the in-game scene, PopUpNavigator's purchase_store_bg is the store page, so
		// ShowPurchasePage opens it and pauses; either close button name must undo both.
		EngineHost.SceneBuilder = s =>
		{
			Make("Language").AddComponent<languageSetup>();
			Make("GameManagerPanel").AddComponent<AudioPlayer>();
			Label("messageTxt");
			Common();
			Make("TargetBoard").AddComponent<TargetBoard>();
			GameObject go = Make("PopUps", null, false);
			PopUpNavigator pn = go.AddComponent<PopUpNavigator>();
			pn.LEVELNO = Label("LEVELNO");
			pn.Levelcomplete = Make("Levelcomplete");
			pn.settingsBtn = Make("settingsBtn");
			pn.blackbg = Make("blackbg", null, false);
			pn.purchase_store_bg = store = Page<StorePageAnim>("StorePage").gameObject;
			go.SetActive(true);
			store.SetActive(true);
			Btn(close, store.transform);
		};
		EngineHost.LoadScene("InGame");
		// The 1 s run lets the scene's Start finish before the store is opened.
		EngineHost.Run(1f);

		PopUpNavigator.obj.ShowPurchasePage();
		EngineHost.Run(1f);
		Assert.True(store.activeSelf);
		Assert.True(GameManager.gamePaused);
		Click(GameObject.Find(close), 0.6f);

		Assert.False(store.activeSelf);
		Assert.False(PopUpNavigator.isShowingPurchasePage);
		Assert.False(PopUpNavigator.obj.blackbg.activeSelf);
		Assert.False(GameManager.gamePaused);
		Assert.Empty(EngineHost.Errors);
	}
}

public class StorePurchaseTests : StoreScene
{
	/// <summary>
	/// Buy1 is left unpaid, so clicking it credits nothing, leaves allpaids at 0 and keeps the
	/// store open, while a paid product closes it; Buy3 and Buy5 also set GameLifes to 5, a Limit
	/// and the unlimited-lives key.
	/// </summary>
	[Theory]
	[InlineData("Buy1", false, 0, 0, 0f)]
	[InlineData("Buy2", true, 400, 0, 0f)]
	[InlineData("Buy3", true, 825, 5, 2f)]
	[InlineData("Buy5", true, 4425, 5, 24f)]
	[InlineData("NewOfferBtn1", true, 1500, 0, 0f)]
	public void StoreBuyButtonCreditsOnlyAPaidProduct(string button, bool paid, int credited, int lives, float limit)
	{
		EngineHost.SceneBuilder = LevelSelection;
		EngineHost.LoadScene("LevelSelection");
		StoreManager.NoOfLives = 1;
		EngineHost.Step();
		Click(GameObject.Find("CoinsPlus"));
		if (paid)
			GoogleIAB.TestMarkPaid(button.StartsWith("Buy") ? InAppPurchaseManager.allSkus[int.Parse(button.Substring(3)) - 1] : gameConfigs.currentSale_ForStore_Vo.productID);

		Click(GameObject.Find(button), 0.6f);

		Assert.Equal(credited, StoreManager.SHOWCOINS());
		Assert.Equal(credited.ToString(), Text(coins));
		Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("allpaids"));
		if (paid)
			Assert.Equal("1", OneSignal.Tags["PAIDS"]);
		Assert.Equal(lives, PlayerPrefs.GetInt("GameLifes"));
		Assert.Equal(limit, PlayerPrefs.GetFloat("Limit"));
		Assert.Equal(lives > 0, PlayerPrefs.HasKey(StoreManager.PURCHASE_UNLIMITEDLIVES));
		Assert.Equal(!paid, store.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StoreCreditsOncePerConsumedProduct()
	{
		// allSkus[1] belongs to Buy2, which the purchase test shows credits 400.
		string sku = InAppPurchaseManager.allSkus[1];
		// Paid while no manager listened: the inventory query 5 s after Start consumes it.
		GoogleIAB.TestMarkPaid(sku);
		GoogleIAB.purchaseProduct(sku);
		EngineHost.SceneBuilder = s =>
		{
			Common();
			Btn("Buy1");
		};
		EngineHost.LoadScene("Menu");
		// Nothing is credited at 4 s; by 5.1 s the query has run and consumed the purchase once.
		EngineHost.Run(4f);
		Assert.Equal(0, StoreManager.SHOWCOINS());
		EngineHost.Run(1.1f);
		Assert.Equal(400, StoreManager.SHOWCOINS());

		// The scene comes again: its new manager and the old one's events must not both credit.
		EngineHost.LoadScene("Menu");
		// 6 s lets the new manager's own inventory query pass; Buy1, once paid, must then add 75
		// (475 − 400) exactly once and raise allpaids to 2, which would not hold if the first
		// scene's manager still handled billing events.
		EngineHost.Run(6f);
		GoogleIAB.TestMarkPaid(InAppPurchaseManager.allSkus[0]);
		Click(GameObject.Find("Buy1"));

		Assert.Equal(475, StoreManager.SHOWCOINS());
		Assert.Equal(2, PlayerPrefs.GetInt("allpaids"));
		Assert.Empty(EngineHost.Errors);
	}
}

public class StoreEventTests : StoreScene
{
	[Fact]
	public void StoreEventsReachTheirMethods()
	{
		// There is no scene here, only the bar, a BoosterPanel and an ExtraPack strip with eight
		// labels.
		Common();
		Make("BoosterPanel");
		GameObject strip = Make("Strip", null, false);
		ExtraPack ep = strip.AddComponent<ExtraPack>();
		ep.specialPacks_txt = new TextMesh[8];
		for (int i = 0; i < 8; i++)
			ep.specialPacks_txt[i] = Label("Pack" + i, strip.transform).GetComponent<TextMesh>();
		strip.SetActive(true);
		EngineHost.Step();

		PlayerPrefs.SetInt(StoreManager.KEY_COINS, 42);
		// COINS_UPDATED reads the stored 42, and AddCoins(8, false) later brings the label to 50.
		ListenerClass.sendEventTypeOf(M3MEvents.COINS_UPDATED, null);
		// powerPacks is static; indexes 2 and 7 get counts, and their POWERUP_BUY_STATUS events
		// name ROCKET_H and COLORCHANGER; pack 0, not set here, shows "+".
		ExtraPack.powerPacks[2] = 3;
		ExtraPack.powerPacks[7] = 4;
		ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.ROCKET_H);
		ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.COLORCHANGER);
		// The other buy-status events carry true and only have to reach their methods without
		// logging an error.
		foreach (string e in new[] { M3MEvents.MOVES_BUY_STATUS, M3MEvents.LIFE_BUY_STATUS, M3MEvents.TIME_BUY_STATUS, M3MEvents.BOOSTER_BUY_STATUS })
			ListenerClass.sendEventTypeOf(e, true);
		StoreManager.AddCoins(8, false);

		Assert.Equal("50", Text(coins));
		Assert.Equal("3", ep.specialPacks_txt[2].text);
		Assert.Equal("4", ep.specialPacks_txt[7].text);
		Assert.Equal("+", ep.specialPacks_txt[0].text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StoreUnknownEventIsDropped()
	{
		Common();
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, 42);

		// An event name with no matching method is dropped: the label keeps its empty text and
		// nothing is logged.
		ListenerClass.sendEventTypeOf("nosuchfun", 42);

		Assert.Equal("", Text(coins));
		Assert.Empty(EngineHost.Errors);
	}
}

public class StoreDiscountTests : StoreScene
{
	/// <summary>
	/// Discount_buy pays the LS sale and Discount2_buy the ManyLF sale; each credits coins without
	/// closing the page.
	/// </summary>
	[Theory]
	[InlineData("Discount_buy", 1000)]
	[InlineData("Discount2_buy", 800)]
	public void StoreDiscountShowsSalesBuysAndCloses(string button, int credited)
	{
		RandomDisc disc = null;
		EngineHost.SceneBuilder = s =>
		{
			LevelSelection(s);
			disc = Page<RandomDisc>("DiscountPage");
			disc.DisctRender1 = Make("Sale1").AddComponent<Renderer>();
			disc.DisctRender2 = Make("Sale2").AddComponent<Renderer>();
			disc.gameObject.SetActive(true);
			tb.DiscountPage = disc.gameObject;
			Btn(button, disc.transform);
			Btn("DiscpopClose", disc.transform);
		};
		// DiscountPush is set before the load, so the map shows the discount page on its own
		// within 1 s.
		GameConfigs2015.mee.DiscountPush = true;
		EngineHost.LoadScene("LevelSelection");
		EngineHost.Run(1f);

		Assert.True(disc.gameObject.activeSelf);
		Assert.True(TargetBoard.DIscountShowing);
		// Each renderer shows its own sale's texture, checked by name.
		Assert.Equal("sale_LS", disc.DisctRender1.material.mainTexture.name);
		Assert.Equal("sale_ManyLF", disc.DisctRender2.material.mainTexture.name);
		GoogleIAB.TestMarkPaid((button == "Discount_buy" ? gameConfigs.currentSale_LS_Vo : gameConfigs.currentSale_ManyLF_Vo).productID);
		Click(GameObject.Find(button));
		Assert.Equal(credited, StoreManager.SHOWCOINS());
		Assert.True(disc.gameObject.activeSelf);
		Click(GameObject.Find("DiscpopClose"), 0.6f);

		Assert.False(disc.gameObject.activeSelf);
		Assert.False(TargetBoard.DIscountShowing);
		Assert.False(black.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}
}

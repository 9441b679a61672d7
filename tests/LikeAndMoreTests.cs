// Liking a level; more games, feedback, promo code and update links.
using System.Linq;
using UnityEngine;
using Xunit;

public class LikeAndMoreTests : SceneTest
{
	/// <summary>
	/// Four sprites shared by both buttons; from the expected pictures, index 0 or 2 shows the like
	/// button off or on, and 1 or 3 shows the dislike button off or on.
	/// </summary>
	Sprite[] imgs = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
	SpriteRenderer[] btns;

	/// <summary>
	/// The object starts inactive so that the sprites, the shared renderer pair and the like flag
	/// are set before the component's enable-time code runs; activating it last starts that code
	/// with every field filled.
	/// </summary>
	LikeLevelController LikeButton(string name, bool like)
	{
		GameObject go = Make(name, null, false);
		LikeLevelController c = go.AddComponent<LikeLevelController>();
		c.btnsImgs = imgs;
		c.btns = btns;
		c.isLikeBtn = like;
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// Checks which of the four shared sprites each renderer holds, comparing by reference;
	/// renderer 0 is the like button and renderer 1 the dislike button.
	/// </summary>
	void Shown(int like, int dislike)
	{
		Assert.Same(imgs[like], btns[0].sprite);
		Assert.Same(imgs[dislike], btns[1].sprite);
	}

	/// <summary>
	/// Each row is the saved vote and the sprites expected before any click: 1 shows like on (2)
	/// and dislike off (1), -1 shows like off (0) and dislike on (3), and 0 shows both off (0, 1).
	/// </summary>
	[Theory]
	[InlineData(1, 2, 1)]
	[InlineData(-1, 0, 3)]
	[InlineData(0, 0, 1)]
	public void LikeAndMoreLikeOrDislikeExcludesTheOther(int saved, int like, int dislike)
	{
		MironoLevelParserXML.currentLevel = 4;
		PlayerPrefs.SetInt("Liked4", saved);
		// Both renderers must exist before the buttons are built, because LikeButton copies the
		// btns field into each controller.
		btns = new[] { Make("L").AddComponent<SpriteRenderer>(), Make("D").AddComponent<SpriteRenderer>() };
		GameObject likeBtn = LikeButton("LikeBtn", true).gameObject;
		GameObject dislikeBtn = LikeButton("DislikeBtn", false).gameObject;
		// One frame lets both controllers read the saved vote for level 4 before the first check.
		EngineHost.Step();
		Shown(like, dislike);
		// Whatever the saved vote, pressing like stores 1 and turns the dislike picture off.
		EngineHost.Click(likeBtn);
		Shown(2, 1);
		Assert.Equal(1, PlayerPrefs.GetInt("Liked4"));
		// Pressing dislike then stores -1 and turns the like picture off, so the two choices never
		// show as on together.
		EngineHost.Click(dislikeBtn);
		Shown(0, 3);
		Assert.Equal(-1, PlayerPrefs.GetInt("Liked4"));
	}

	/// <summary>
	/// Builds the shared audio player (music switched off before it wakes), the game config object
	/// and the backdrop that the menu buttons below depend on.
	/// </summary>
	void Host()
	{
		GameObject audio = Make("Audio", null, false);
		audio.AddComponent<RPlayer>().PlayMusicDefault = false;
		audio.SetActive(true);
		Make("gameConfigs").AddComponent<gameConfigs>();
		Backdrop();
	}

	/// <summary>
	/// Builds a bare button with the shared click handler, clicks it, then runs 0.3 seconds so that
	/// actions which finish over a few frames have completed before the asserts.
	/// </summary>
	static void Click(string name)
	{
		GameObject go = Make(name);
		go.AddComponent<onMouseDownFun>();
		EngineHost.Click(go);
		EngineHost.Run(0.3f);
	}

	[Fact]
	public void LikeAndMoreMoreGamesOpensAndClosesWithOnePromotion()
	{
		Host();
		GameObject page = Make("NewMoreFun", null, false);
		NewMoreFun more = page.AddComponent<NewMoreFun>();
		more.OpenPage = page;
		more.New_MoreGames = new GameObject[5];
		for (int i = 0; i < 5; i++)
			more.New_MoreGames[i] = Make("Promo" + i, page.transform);
		page.SetActive(true);
		EngineHost.Step();
		// The page is built active, yet one frame later it is hidden: the component closes its own
		// page at start.
		Assert.False(page.activeSelf);
		Click("More_gm");
		Assert.True(page.activeSelf && NewMoreFun.isShowing);
		// While the page is open the static LController.isEnabled flag is false, and closing the
		// page sets it back to true.
		Assert.False(LController.isEnabled);
		Click("MoreFun_close");
		Assert.False(page.activeSelf || NewMoreFun.isShowing);
		Assert.True(LController.isEnabled);
		// Of the five promotion objects under the page, exactly one is left active.
		Assert.Single(more.New_MoreGames, g => g.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LikeAndMoreFreeGameTileShowsItsPictureAndOpensItsLink()
	{
		Host();
		GameObject tile = Make("Tile", null, false);
		tile.AddComponent<SpriteRenderer>();
		tile.AddComponent<DownloadFreeGame>();
		tile.SetActive(true);
		// The tile's picture is chosen when it wakes, so it can be checked right after activation,
		// before any frame runs.
		Assert.Equal("moregame1", tile.GetComponent<Renderer>().material.mainTexture.name);
		EngineHost.Click(tile);
		Assert.Equal(new[] { "market://details?id=com.example.game" }, EngineHost.OpenedUrls);
	}

	/// <summary>
	/// Each row names a button and the start of the one link it must open; a null link means the
	/// click opens nothing at all.
	/// </summary>
	[Theory]
	[InlineData("Download_0", "market://details?id=com.example.game")]
	[InlineData("Download_1", null)]
	[InlineData("DownlaodFreeGame", "market://details?id=com.example.game")]
	[InlineData("UpdateBT", "market://details?id=")]
	[InlineData("FeedBack", "mailto:feedback@example.com?subject=")]
	[InlineData("FeedBackDirect", "mailto:feedback@example.com?subject=")]
	public void LikeAndMoreButtonOpensItsLink(string button, string url)
	{
		Host();
		// Static fields keep their values between tests in the same process, so the popup flag is
		// cleared before any click.
		FBMainMenu.IsFBPopupOpened = false;
		PlayerPrefs.SetInt(StoreManager.levelsUnlockedStr, 7);
		Click(button);
		if (url == null)
			Assert.Empty(EngineHost.OpenedUrls);
		else
			Assert.StartsWith(url, EngineHost.OpenedUrls.Single());
		// Both feedback buttons end the mail link with a percent-encoded body: three line breaks,
		// then "Levels Unlocked=7", taken from the unlocked count stored above.
		if (button.StartsWith("FeedBack"))
			Assert.EndsWith("body=%0A%0A%0ALevels%20Unlocked%3D7", EngineHost.OpenedUrls.Single());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void LikeAndMorePromoCodeAsksAndPaysOnce()
	{
		Host();
		GameObject alert = Make("Alert", null, false);
		Ingamealert a = alert.AddComponent<Ingamealert>();
		a.Alerttext = Label("AlertText").GetComponent<TextMesh>();
		a.Title = Label("AlertTitle").GetComponent<TextMesh>();
		alert.SetActive(true);
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, 10);
		Click("PromoBtn");
		Assert.True(alert.activeSelf);
		Assert.Equal("Promo Code", a.Title.text);
		// The same code is sent twice to the config object, as if entered twice.
		GameObject.Find("gameConfigs").SendMessage("PromoCodeEntered", "PROMO2015");
		GameObject.Find("gameConfigs").SendMessage("PromoCodeEntered", "PROMO2015");
		// Starting from 10 coins, the expected total counts a single payment, so the second entry
		// of the same code must add nothing.
		Assert.Equal(285, StoreManager.SHOWCOINS());
		Assert.Empty(EngineHost.Errors);
	}
}

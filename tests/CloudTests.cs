// The cloud user, push notifications and friends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the Parse-backed cloud user, OneSignal push handling and Facebook friends features. It
/// creates server users, drives log in and notifications through the FB and OneSignal host calls,
/// and checks saved prefs, server fields, posted pushes and opened URLs. CloudTest logs out and
/// resets shared static state both when constructed and when disposed, so each test starts with no
/// Facebook user and default flags. Build fills a component's own unset object, label and camera
/// fields, and FriendsStrip assembles the score strip and the beat popup. ServerUser and Server
/// create and look up server users keyed by the per-test id.
/// </summary>
public abstract class CloudTest : SceneTest, IDisposable
{
	/// <summary>
	/// A random eight-character suffix per test instance, appended to Facebook and push ids so that
	/// lookups do not pick up users created by other runs on the same server.
	/// </summary>
	protected readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);

	protected CloudTest()
	{
		FB.HostLogOut();
		PushNotificator.PushTag = string.Empty;
		FBMainMenu.ShoouldShowScores = FBMainMenu.IsFBPopupOpened = OnDemandLevels.IsOpened = false;
		// A value of 1 turns beat pushes on by default; the beat test sets it explicitly.
		gameConfigs.needPushFBCrossBeat = 1;
	}

	void IDisposable.Dispose()
	{
		FB.HostLogOut();
		TargetBoard.fromPush = TargetBoard.isOnDemandLevel = gameConfigs.LoadedNextScene = false;
		GameConfigs2015.mee.GotUnlimitedLives = GameConfigs2015.mee.DiscountPush = false;
		MironoLevelParserXML.currentLevel = 1;
		MironoLevelParserXML.xmlDoc_OnDemand = null;
		LcAnim.IsFBscoreBeated = false;
		SliderControlHorizontal.CurrentPlayerLevelScore = SliderControlHorizontal.CurrentPlayerLevelBestScore = 0;
		parseScoreLoaderScript.CurrentPlayingFriends = null;
		gameConfigs.needPushFBCrossBeat = 1;
		Dispose();
	}

	// An inactive object with T, its own unset GameObject, TextMesh and Camera fields filled with children.
	protected static T Build<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = Make(name, parent, false);
		T c = go.AddComponent<T>();
		// DeclaredOnly limits filling to fields that T declares itself, so inherited fields stay
		// unset.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name, go.transform));
			else if (f.FieldType == typeof(TextMesh)) f.SetValue(c, Label(f.Name, go.transform).GetComponent<TextMesh>());
			else if (f.FieldType == typeof(Camera)) f.SetValue(c, Make(f.Name, go.transform).AddComponent<Camera>());
		}
		return c;
	}

	protected SliderControlHorizontal slider;
	protected LcFBShare share;

	// The Facebook menu, the friends' score loader, their strip of profile tiles and the "friends you beat" popup.
	protected void FriendsStrip()
	{
		Make("FBMainMenu").AddComponent<FBMainMenu>();
		Build<parseScoreLoaderScript>("Loader").gameObject.SetActive(true);
		GameObject tile = Make("Tile");
		LevelTile lt = tile.AddComponent<LevelTile>();
		lt._name = Label("name", tile.transform).GetComponent<TextMesh>();
		lt._serial = Label("serial", tile.transform).GetComponent<TextMesh>();
		lt._score = Label("score", tile.transform).GetComponent<TextMesh>();
		lt._profilePic = Make("pic", tile.transform).AddComponent<Renderer>();
		// The slider sits under a ScorePanel and is given the tile as refObj. The score tests read
		// the name, serial, score and picture fields on that tile.
		slider = Build<SliderControlHorizontal>("Slider", Make("ScorePanel").transform);
		slider.refObj = tile;
		slider.dummyTexture = new Texture[3];
		Make("Touch", slider.transform).AddComponent<BoxCollider>();
		slider.gameObject.SetActive(true);

		share = Build<LcFBShare>("LcFBShare");
		share.MyProfilepic.AddComponent<FBFriendLevelSelection>().ProfilePic = share.MyProfilepic.AddComponent<Renderer>();
		foreach (GameObject g in new[] { share.FrndProfilepic, share.FrndProfilepic2, share.FrndProfilepic3 })
			g.AddComponent<Renderer>();
		// The second and third friend score labels each get their own panel, and that panel's
		// active state shows how many beaten friends are displayed.
		share.FrndscoreText2.transform.parent = Make("Panel2", share.transform).transform;
		share.FrndscoreText3.transform.parent = Make("Panel3", share.transform).transform;
		share.gameObject.SetActive(true);
	}

	protected static ParseUser ServerUser(string fbId, params object[] keyValues)
	{
		// Each user gets a unique random username. FBUserID is set only when fbId is given, and
		// keyValues are read as key, value pairs.
		ParseUser u = new ParseUser { Username = "u" + Guid.NewGuid().ToString("N"), Password = "p" };
		u.SignUpAsync();
		if (fbId != null) u["FBUserID"] = fbId;
		for (int i = 0; i < keyValues.Length; i += 2) u[(string)keyValues[i]] = keyValues[i + 1];
		u.SaveAsync();
		return u;
	}

	protected static ParseUser Server(string key, object value)
	{
		// Single throws unless exactly one user matches, so keys built from id must be unique to
		// this test.
		return ParseUser.Query.WhereEqualTo(key, value).FindAsync().Result.Single();
	}

	protected static PushNotificator Pusher()
	{
		PushNotificator p = Make("Push").AddComponent<PushNotificator>();
		EngineHost.Step();
		return p;
	}

	protected static void Click(string name)
	{
		// Creates the named button with onMouseDownFun, clicks it and lets 0.3 s pass for the
		// response.
		EngineHost.Click(Make(name).AddComponent<onMouseDownFun>().gameObject);
		EngineHost.Run(0.3f);
	}
}

public class CloudUserTests : CloudTest
{
	InitializeParseUser StartUser()
	{
		// The user id is derived from this client id and the push tag is stored on the server, so
		// both are fixed before the component starts.
		Analytics.gua.clientID = Guid.NewGuid().ToString();
		PushNotificator.PushTag = "device-" + id;
		GameObject go = Make("ParseUser");
		InitializeParseUser p = go.AddComponent<InitializeParseUser>();
		go.AddComponent<FBMainMenu>();
		EngineHost.Step();
		return p;
	}

	[Theory]
	[InlineData(3, "1200", 7, "2101", 7, "220100")]
	[InlineData(5, "3310", 2, "1320", 5, "332000")]
	public void CloudUserSignsUpAndMergesTheHigherProgressOnLogIn(int local, string localStars, int server, string serverStars, int unlocked, string stars)
	{
		string fb = "fb" + id;
		// The server already holds a Facebook-linked user with its own progress, which is merged
		// with the local progress at log in.
		ParseUser old = ServerUser(fb, StoreManager.levelsUnlockedStr, server, StoreManager.levelstarsStr, serverStars);
		ParseFacebookUtils.LinkAsync(old, fb, "t", DateTime.Now);
		PlayerPrefs.SetInt(StoreManager.levelsUnlockedStr, local);
		PlayerPrefs.SetString(StoreManager.levelstarsStr, localStars);
		StartUser();
		string user = PlayerPrefs.GetString("userID");
		// The user id is the first 15 characters of "T" followed by the analytics client id.
		Assert.Equal(("T" + Analytics.gua.clientID).Substring(0, 15), user);
		ParseUser me = Server("username", user);
		// Logging in with the user id as the password is expected to fail.
		Assert.True(ParseUser.LogInAsync(user, user).IsFaulted);
		Assert.Equal(user, me.Get<string>("myname"));
		Assert.Equal("device-" + id, me.Get<string>("pnid"));

		FB.HostLogIn(fb, "Ann Lee");
		EngineHost.Run(1.5f);
		// The merge keeps the higher unlocked count (7 over 3, 5 over 2) and the larger star digit
		// at each position; for example, 1200 and 2101 give 2201, followed by two zeros.
		Assert.Equal(unlocked, PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr));
		Assert.Equal(stars, PlayerPrefs.GetString(StoreManager.levelstarsStr));
		// The merged progress and the Facebook display name are also saved to the linked server
		// user.
		ParseUser saved = Server("FBUserID", fb);
		Assert.Equal(unlocked, saved.Get<int>(StoreManager.levelsUnlockedStr));
		Assert.Equal(stars, saved.Get<string>(StoreManager.levelstarsStr));
		Assert.Equal("Ann Lee", saved.Get<string>("myname"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CloudUserKeepsTheServersHigherLevelScoreInHighScore()
	{
		InitializeParseUser p = StartUser();
		// The server copy holds 900 for level6, which is higher than the 400 about to be saved.
		ParseUser.CurrentUser["level6"] = 900;
		p.saveUserDataToParse("level6", 400);
		p.saveUserDataToParse("level2", 100);
		// Level 6 lands at index 5 of HighScore with the server's 900, while level2's 100 is
		// written to the server.
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 900 }, PlayerPrefsX.GetIntArray("HighScore", 0, 6));
		Assert.Equal(100, Server("username", PlayerPrefs.GetString("userID")).Get<int>("level2"));
	}

	[Fact]
	public void CloudUserLikeOpensThePageAndCountsOnOthers()
	{
		ParseObject others = GameConfigs2015.myOthers;
		long before = others.ContainsKey("Like") ? others.Get<long>("Like") : 0;
		Click("FBLikeNew");
		Assert.Equal(new[] { FBMainMenu.PageLink }, EngineHost.OpenedUrls);
		// The local count is zeroed before fetching, so the check reads the server's value, which
		// should be one above the earlier count.
		others["Like"] = 0L;
		others.FetchAsync();
		Assert.Equal(before + 1, others.Get<long>("Like"));
		Assert.Empty(EngineHost.Errors);
	}
}

public class CloudPushTests : CloudTest
{
	static Dictionary<string, object> Data(params string[] kv)
	{
		Dictionary<string, object> d = new Dictionary<string, object>();
		for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
		return d;
	}

	[Theory]
	[InlineData("Free_50_coins", "Free\n50\ncoins")]
	[InlineData("Free coins", "Free coins")]
	public void CloudPushKeepsTheDeviceIdAndARewardPushSetsItsText(string desc, string shown)
	{
		OneSignal.DeviceId = "dev-" + id;
		ServerUser(null);
		Pusher();
		// The device id is kept in prefs, in PushTag and as pnid on a server user.
		Assert.Equal(OneSignal.DeviceId, PlayerPrefs.GetString("pnid"));
		Assert.Equal(OneSignal.DeviceId, PushNotificator.PushTag);
		Assert.Equal(OneSignal.DeviceId, Server("pnid", OneSignal.DeviceId).Get<string>("pnid"));

		OneSignal.HostOpenNotification("Gift", Data("reward", "1", "type", "2", "coins", "50", "heading", "Gift", "desc", desc, "sharemsg", "I got 50"), false);
		Assert.True(PushNotificator.isPushReward);
		// Numbers in the data are parsed into ints. Underscores in desc become line breaks, while
		// a plain space stays as it is.
		Assert.Equal(new object[] { 2, 50, "Gift", shown, "I got 50" }, new object[] { PushNotificator.pushtype, PushNotificator.PushCoins, PushNotificator.PushHeading, PushNotificator.PushDesc, PushNotificator.pushShareDesc });
		Assert.Equal("1", OneSignal.Tags["C2"]);
	}

	[Theory]
	[InlineData("type", "5", typeof(KeyNotFoundException))]
	[InlineData("type", "x", typeof(FormatException))]
	public void CloudPushMalformedRewardThrowsAndKeepsTheCoins(string key, string value, Type error)
	{
		Pusher();
		PushNotificator.PushCoins = 7;
		// A type of 5 fails a dictionary lookup and a non-number fails parsing. Both throw out of
		// the open call before the coins change.
		Assert.Throws(error, () => OneSignal.HostOpenNotification("Gift", Data("reward", "1", key, value), false));
		Assert.Equal(7, PushNotificator.PushCoins);
	}

	[Fact]
	public void CloudPushOfferLevelLivesAndDiscountTakeEffectWhenNotActive()
	{
		Make("gameConfigs").AddComponent<gameConfigs>();
		Make("ImageLoader").AddComponent<ImageLoader>();
		Ingamealert alert = Build<Ingamealert>("Alert");
		alert.gameObject.SetActive(true);
		Pusher();
		Dictionary<string, object> data = Data("inappproductid", "coins_500", "coins", "500", "inappmsg", "500 coins",
			"onDemandLevel", "<levels><level level=\"1001\" moves=\"5\" /></levels>", "fulllives", "1", "inappdiscount", "1");
		// With the last argument true, the offer is ignored: no on-demand level is set and no
		// lives are given.
		OneSignal.HostOpenNotification("Offer", data, true);
		Assert.False(TargetBoard.isOnDemandLevel);
		Assert.False(PlayerPrefs.HasKey("GivenLives"));

		OneSignal.HostOpenNotification("Offer", data, false);
		// Only the second open applies the product, coins, alert text and title.
		Assert.Equal("coins_500 500 500 coins Congratulations..!", GameConfigs2015.PushNotifInappProductID + " " + GameConfigs2015.PushNotifInappCoins + " " + alert.Alerttext.text + " " + alert.Title.text);
		Assert.Equal(1001, MironoLevelParserXML.currentLevel);
		Assert.True(TargetBoard.isOnDemandLevel);
		Assert.True(PlayerPrefs.HasKey("GivenLives"));
		Assert.True(GameConfigs2015.mee.GotUnlimitedLives);
		Assert.True(GameConfigs2015.mee.DiscountPush);
		// The on-demand level 1001 then loads the LevelSelection scene within 0.2 s.
		EngineHost.Run(0.2f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(true, 1, 0)]
	[InlineData(false, 0, 0)]
	[InlineData(false, 1, 1)]
	public void CloudPushBeatIsSentOnlyToAnotherDeviceWhenOn(bool self, int on, int sent)
	{
		OneSignal.DeviceId = "dev-" + id;
		PushNotificator p = Pusher();
		gameConfigs.needPushFBCrossBeat = on;
		int before = OneSignal.PostedNotifications.Count;
		// A push is sent only when the target is another device and needPushFBCrossBeat is 1;
		// sending to this device's own id posts nothing.
		p.sendPush(self ? OneSignal.DeviceId : "friend-" + id, "Ann", "500", "3");
		Assert.Equal(sent, OneSignal.PostedNotifications.Count - before);
	}
}

public class CloudFriendsTests : CloudTest
{
	ExitPage exit;
	LController map;

	void Scene()
	{
		// Adds the exit page, a six-level map with LController and LsCam, and a Pusher on top of
		// the friends strip.
		FriendsStrip();
		exit = Build<ExitPage>("ExitPage");
		exit.gameObject.SetActive(true);

		GameObject piece = Make("Piece");
		for (int i = 0; i < 6; i++)
			Make("b", piece.transform);
		LevelSelection ls = Make("Map").AddComponent<LevelSelection>();
		ls.obj = piece;
		ls.totallevels = ls.totalobjectsinprefab = 6;
		map = Make("LController").AddComponent<LController>();
		map.map = ls;
		LsCam cam = Build<LsCam>("LsCam");
		cam.CustomProfile.AddComponent<FBFriendLevelSelection>().ProfilePic = cam.CustomProfile.AddComponent<Renderer>();
		cam.gameObject.SetActive(true);
		Pusher();
	}

	Transform Button(int level)
	{
		// Map buttons are named by level number and sit under the map's first child.
		return map.map.transform.GetChild(0).Find(level.ToString());
	}

	static List<string> PostedTo()
	{
		return OneSignal.PostedNotifications.Select(n => ((List<string>)n["include_player_ids"])[0]).ToList();
	}

	[Fact]
	public void CloudFriendsScoresListAndTheBeatenFriendGetsAPush()
	{
		// Users a, b and c score 800, 300 and 200 on level 4, and c has no push id. User m is the
		// logged-in player with a best of 100.
		ServerUser("a" + id, "myname", "Anna", "level4", 800, "pnid", "pa" + id);
		ServerUser("b" + id, "myname", "Bob Lee", "level4", 300, "pnid", "pb" + id);
		ServerUser("c" + id, "myname", "Cy", "level4", 200);
		ServerUser("m" + id, "myname", "Mia Rose", "level4", 100);
		FB.HostLogIn("m" + id);
		Scene();
		// The player now scores 500 against a best of 100, so b and c are beaten and a is not.
		SliderControlHorizontal.CurrentPlayerLevelScore = 500;
		SliderControlHorizontal.CurrentPlayerLevelBestScore = 100;
		MironoLevelParserXML.currentLevel = 4;
		parseScoreLoaderScript.obj.getAllScoresFromParse(4);
		EngineHost.Step();
		// Rows are ordered by score, and the player's row carries only its score. The longer name
		// appears cut to six characters.
		Assert.Equal(new[] { "Anna800", "Bob Le300", "Cy200", "100" }, slider.itemArray.Select(t => t.GetComponent<LevelTile>()).Select(t => t._name.text + t._score.text));
		Assert.True(LcAnim.IsFBscoreBeated);

		share.FBPopupTween();
		Assert.Equal("Mia", share.myName.text);
		// The popup shows the player's first name, the new score, and the first names and scores
		// of the two beaten friends; the third panel stays hidden.
		Assert.Equal(new[] { "500", "Bob", "300", "Cy", "200" }, new[] { share.MyscoreTxt.text, share.beatedName.text, share.FrndScoreText.text, share.beatedNametext2.text, share.FrndscoreText2.text });
		Assert.True(share.FrndscoreText2.transform.parent.gameObject.activeSelf);
		Assert.False(share.FrndscoreText3.transform.parent.gameObject.activeSelf);
		Dictionary<string, object> push = OneSignal.PostedNotifications.Last();
		// Only b receives a push, since c has no push id, and the heading carries the player's
		// full name.
		Assert.Equal(new List<string> { "pb" + id }, push["include_player_ids"]);
		Assert.Equal("Mia Rose Beated you!", ((Dictionary<string, string>)push["headings"])["en"]);
		Assert.Equal("got score 500 in Level 4", ((Dictionary<string, string>)push["contents"])["en"]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CloudFriendsMapMarkersCrossedPushAndInvite()
	{
		ServerUser("a" + id, StoreManager.levelsUnlockedStr, 3, "pnid", "pa" + id);
		ServerUser("b" + id, StoreManager.levelsUnlockedStr, 3, "pnid", "pb" + id);
		ServerUser("c" + id, StoreManager.levelsUnlockedStr, 6, "pnid", "pc" + id);
		ServerUser("m" + id, "myname", "Mia", StoreManager.levelsUnlockedStr, 4);
		FB.HostLogIn("m" + id);
		PlayerPrefs.SetInt(StoreManager.levelsUnlockedStr, 4);
		// With 4 levels unlocked and CrossPushLevel at 2, friends on level 3 have been crossed and
		// get a push, while the friend on level 6 does not.
		PlayerPrefs.SetInt("CrossPushLevel", 2);
		Scene();
		parseScoreLoaderScript.GetPlayersIDWithLevel();
		LsCam.Instance.ShowFriendsProfiles();
		// Levels 3 and 6 each show one friend marker, and the player's own level 4 shows none.
		Assert.Single(Button(3).GetComponentsInChildren<FBFriendLevelSelection>());
		Assert.Single(Button(6).GetComponentsInChildren<FBFriendLevelSelection>());
		Assert.Empty(Button(4).GetComponentsInChildren<FBFriendLevelSelection>());
		List<string> to = PostedTo();
		Assert.Contains("pa" + id, to);
		Assert.Contains("pb" + id, to);
		Assert.DoesNotContain("pc" + id, to);
		Assert.Equal("Mia Crossed you!", ((Dictionary<string, string>)OneSignal.PostedNotifications.Last()["headings"])["en"]);

		exit.ShowInviteOnly();
		Assert.True(exit.InviteBtn.activeSelf);
		// A logged-in player sees the invite button; clicking it opens the Facebook send dialog
		// and hides the button.
		Click("Exit_Invite");
		Assert.StartsWith("https://www.facebook.com/dialog/send?link=", EngineHost.OpenedUrls.Single());
		Assert.False(exit.InviteBtn.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData("Twitter", "https://twitter.com/intent/tweet?text=")]
	[InlineData("Messanger", "fb-messenger://share?link=http")]
	[InlineData("Whatsup", "whatsapp://send?text=")]
	public void CloudFriendsShareButtonsOpenTheirApp(string button, string url)
	{
		Make("FBMainMenu").AddComponent<FBMainMenu>();
		// Each share button opens exactly one URL, the share link of its own app.
		Click(button);
		Assert.StartsWith(url, EngineHost.OpenedUrls.Single());
	}

	[Fact]
	public void CloudFriendsLoggedOutEachDoesNothing()
	{
		ServerUser("a" + id, "level4", 300, StoreManager.levelsUnlockedStr, 3, "pnid", "pa" + id);
		// User a exists but nobody is logged in, so no step below should list scores, show
		// markers, offer an invite or post a push.
		Scene();
		SliderControlHorizontal.beatedPic_array = new Texture[3];
		int posts = OneSignal.PostedNotifications.Count;
		parseScoreLoaderScript.obj.getAllScoresFromParse(4);
		EngineHost.Step();
		Assert.Null(slider.itemArray);
		share.FBPopupTween();
		Assert.Equal("", share.FrndScoreText.text);
		LsCam.Instance.ShowFriendsProfiles();
		Assert.Empty(Button(3).GetComponentsInChildren<FBFriendLevelSelection>());
		exit.ShowInviteOnly();
		Assert.False(exit.InviteBtn.activeSelf);
		Click("Exit_Invite");
		Assert.Empty(EngineHost.OpenedUrls);
		Assert.Equal(posts, OneSignal.PostedNotifications.Count);
		Assert.Empty(EngineHost.Errors);
	}
}

// Friends' scores of a won level, the reward push, the drag of the friends' strip.
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class FriendsTests : CloudTest
{
	[Fact]
	public void FriendsAWonLevelSavesItsScoreAndShowsTheBeatenFriends()
	{
		// One step runs the Parse user setup before the server users are made.
		GameObject parse = Make("Parse");
		parse.AddComponent<DontDestroy>();
		parse.AddComponent<InitializeParseUser>();
		EngineHost.Step();
		// Friends on level 4 scored 2000, 1300 and 1200, the player 1100; the player's 1500 below
		// beats Bob (1300) and Cy (1200) but not Anna (2000), so only those two are shown as
		// beaten, by first name.
		ServerUser("a" + id, "myname", "Anna", "level4", 2000, "pnid", "pa" + id);
		ServerUser("b" + id, "myname", "Bob Lee", "level4", 1300, "pnid", "pb" + id);
		ServerUser("c" + id, "myname", "Cy", "level4", 1200, "pnid", "pc" + id);
		ServerUser("m" + id, "myname", "Mia Rose", "level4", 1100);
		FB.HostLogIn("m" + id);
		MironoLevelParserXML.currentLevel = 4;
		SoundsAndBackdrop();
		Make("LController").AddComponent<LController>();
		WinningConditions wc = null;
		// Runs when TR_Play loads the level scene; wc is kept so the test can score and end the
		// level.
		EngineHost.SceneBuilder = n =>
		{
			SoundsAndBackdrop();
			Make("Language").AddComponent<languageSetup>();
			Make("TargetBoard").AddComponent<TargetBoard>();
			Label("messageTxt");
			GameObject panel = Make("GameManagerPanel");
			panel.AddComponent<AudioPlayer>();
			wc = panel.AddComponent<WinningConditions>();
			PopUpNavigator pn = Build<PopUpNavigator>("PopUpNavigator");
			pn.LEVELNO.AddComponent<TextMesh>();
			pn.Levelcomplete = Build<LcAnim>("LevelComplete").gameObject;
			pn.gameObject.SetActive(true);
			FriendsStrip();
			Pusher();
		};
		Click("TR_Play");
		EngineHost.Run(0.5f);
		// A cleared piece worth 1500 and GAMEOVER(0) end the level with that score, which replaces
		// 1100 on the server.
		wc.pieceCleared(new GamePiece(null, null, 0), 1500);
		wc.GAMEOVER(0);
		EngineHost.Step();
		Assert.Equal(1500, Server("FBUserID", "m" + id).Get<int>("level4"));
		Assert.True(LcAnim.IsFBscoreBeated);

		Click("LC_Close");
		Assert.Equal(new[] { "1500", "Bob", "1300", "Cy", "1200" }, new[] { share.MyscoreTxt.text, share.beatedName.text, share.FrndScoreText.text, share.beatedNametext2.text, share.FrndscoreText2.text });
		// The last push goes to Bob's player id alone.
		Assert.Equal(new List<string> { "pb" + id }, OneSignal.PostedNotifications.Last()["include_player_ids"]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FriendsRewardPushGivesItsCoinsOnceOnTheMap()
	{
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, 100);
		Pusher();
		// A reward push of 50 coins: the first map load lifts 100 to 150 and the second must not
		// add it again; the title and desc come back as Gift and Free, a line break, coins.
		OneSignal.HostOpenNotification("Gift", new Dictionary<string, object> { { "reward", "1" }, { "type", "2" }, { "coins", "50" }, { "heading", "Gift" }, { "desc", "Free_coins" } }, false);
		Ingamealert alert = null;
		EngineHost.SceneBuilder = n =>
		{
			alert = Build<Ingamealert>("Alert");
			alert.gameObject.SetActive(true);
			Make("TargetBoard").AddComponent<TargetBoard>();
		};
		EngineHost.LoadScene("LevelSelection");
		EngineHost.Step();
		Assert.Equal(150, StoreManager.SHOWCOINS());
		Assert.Equal("Gift Free\ncoins", alert.Title.text + " " + alert.Alerttext.text);
		EngineHost.LoadScene("LevelSelection");
		EngineHost.Step();
		Assert.Equal(150, StoreManager.SHOWCOINS());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FriendsStripDragsFromAPressOnAProfileTile()
	{
		foreach (string n in new[] { "a", "b", "c", "m" })
			ServerUser(n + id, "level4", 100);
		FB.HostLogIn("m" + id);
		FriendsStrip();
		// Tag and collider are set on refObj before the scores are loaded and the strip fills.
		slider.refObj.tag = "ParseProfile";
		slider.refObj.AddComponent<BoxCollider>();
		parseScoreLoaderScript.obj.getAllScoresFromParse(4);
		EngineHost.Step();
		foreach (float x in new[] { 0f, 100f })
		{
			// The button is held on itemArray[1] while the mouse goes from 0 to 100, then released
			// at 100 and moved to 300; the strip ends at x 1.06.
			EngineHost.SetMouse(new Vector3(x, 0, 0), true, slider.itemArray[1]);
			EngineHost.Step();
		}
		EngineHost.SetMouse(new Vector3(100, 0, 0), false);
		EngineHost.Step();
		EngineHost.SetMouse(new Vector3(300, 0, 0), false);
		EngineHost.Step();
		Assert.Equal(1.06f, slider.sliderpage.transform.localPosition.x, 3);
		Assert.Empty(EngineHost.Errors);
	}
}

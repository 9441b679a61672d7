using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Parse;
using UnityEngine;

/// <summary>
/// Reads from Parse the players linked to Facebook (the friends who play): their scores on a level
/// for the score slider, and their unlocked levels for the map markers and "crossed" pushes.
/// </summary>
public class parseScoreLoaderScript : MonoBehaviour
{
	public static parseScoreLoaderScript obj;
	public static List<AppFriends> CurrentPlayingFriends;

	public GameObject LoadProgress;
	// callSlider: scores arrived, the slider is filled at the next Update. visibleList: the list is wanted.
	public bool callSlider;
	public bool visibleList;
	public int MaxScores = 10;

	private int scoresLevel;
	private List<ParseUser> scores;

	void Awake()
	{
		obj = this;
	}

	void Update()
	{
		if (!callSlider)
			return;
		callSlider = false;
		LoadProgress.SetActive(false);
		SliderControlHorizontal slider = SliderControlHorizontal.mee;
		if (!visibleList || !slider)
			return;
		slider.destroyObjects();
		slider.levelNumber = scoresLevel;
		slider.usersList = scores;
		slider.totalButtons = scores.Count;
		slider.hideFrndsLoadingTxt();
		slider.createStoredLevels();
	}

	public void getAllScoresFromParse(int level)
	{
		if (!FB.IsLoggedIn)
			return;
		SliderControlHorizontal.IsForcedHide = false;
		visibleList = true;
		callSlider = false;
		LoadProgress.SetActive(true);
		string key = "level" + level;
		ParseUser.Query.FindAsync().ContinueWith(t =>
		{
			scores = t.Result.Where(u => u.ContainsKey(key) && u.ContainsKey("FBUserID"))
				.OrderByDescending(u => u.Get<int>(key)).Take(MaxScores).ToList();
			scoresLevel = level;
			callSlider = true;
		});
	}

	public static void GetPlayersIDWithLevel()
	{
		if (!FB.IsLoggedIn)
			return;
		string levelKey = StoreManager.levelsUnlockedStr;
		ParseUser.Query.FindAsync().ContinueWith(t =>
		{
			List<AppFriends> friends = new List<AppFriends>();
			foreach (ParseUser u in t.Result)
			{
				if (u.ContainsKey("FBUserID") && u.ContainsKey(levelKey))
					friends.Add(new AppFriends { FBUserID = u.Get<string>("FBUserID"), CurrentLevel = u.Get<int>(levelKey) });
			}
			CurrentPlayingFriends = friends;
		});
	}

	// Sends a "crossed" push to each friend whose level the player passed since the last check.
	// The first check only records the level.
	public static void GetPlayersIDWithLevelforCrossLevelPush()
	{
		if (!FB.IsLoggedIn || !PushNotificator.mee)
			return;
		string levelKey = StoreManager.levelsUnlockedStr;
		int myLevel = PlayerPrefs.GetInt(levelKey, 1);
		int lastLevel = PlayerPrefs.GetInt("CrossPushLevel", 0);
		PlayerPrefs.SetInt("CrossPushLevel", myLevel);
		if (lastLevel == 0 || myLevel <= lastLevel)
			return;
		string myId = AccessToken.CurrentAccessToken.UserId;
		PushNotificator pusher = PushNotificator.mee;
		ParseUser.Query.FindAsync().ContinueWith(t =>
		{
			foreach (ParseUser u in t.Result)
			{
				if (!u.ContainsKey("FBUserID") || !u.ContainsKey("pnid") || !u.ContainsKey(levelKey) || u.Get<string>("FBUserID") == myId)
					continue;
				int hisLevel = u.Get<int>(levelKey);
				if (hisLevel >= lastLevel && hisLevel < myLevel)
					pusher.sendPushCrossed(u.Get<string>("pnid"), string.Empty, myLevel.ToString());
			}
		});
	}
}

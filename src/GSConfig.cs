using UnityEngine;

/// <summary>
/// Google Play game services: the tally of collected objects and boosters used, kept for
/// achievements, and the services' pages, which need a signed-in player.
/// </summary>
public class GSConfig
{
	public static int[] objCollectList = PlayerPrefsX.GetIntArray("objCollectedCount", 0, 20);

	public static void ShowAchievements()
	{
		ShowPage("achievements");
	}

	public static void ShowLeaderBoard()
	{
		ShowPage("leaderboard");
	}

	public static void ShowSavedGames()
	{
		ShowPage("saved games");
	}

	static void ShowPage(string page)
	{
		if (!PlayGameServices.isSignedIn())
		{
			PlayGameServices.authenticate();
			return;
		}
		Debug.Log("Play Game Services " + page);
	}
}

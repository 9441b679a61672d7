// The host's part for one screen: it builds the level map's top bar (lives and their timer, coins,
// the spin wheel) from the game's own components, as the engine would from the scene, runs frames,
// clicks the wheel and prints what the game shows. No game logic lives here.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static GameObject Label(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<TextMesh>();
		go.transform.parent = parent;
		return go;
	}

	static void Main()
	{
		EngineHost.Reset();
		// Three lives saved, the last one lost 1000 s ago: one life has come back since.
		PlayerPrefs.SetInt("GameLifes", 3);
		PlayerPrefs.SetString("CounterTime", DateTime.Now.AddSeconds(-1000).ToString());
		PlayerPrefs.SetInt(StoreManager.KEY_COINS, 100);

		new GameObject("Language").AddComponent<languageSetup>();

		GameObject bar = new GameObject("TopBar");
		bar.SetActive(false);
		GameObject lives = Label("LivesText", bar.transform);
		GameObject timer = Label("TimerText", bar.transform);
		GameObject coins = Label("totalcoins", bar.transform);
		UpdateLives updateLives = bar.AddComponent<UpdateLives>();
		updateLives.LivesTexts = new[] { lives };
		updateLives.TimerTexts = new[] { timer };
		bar.AddComponent<ListenerClass>();

		GameObject page = new GameObject("SpinWheelPage");
		page.SetActive(false);
		Dailynew daily = page.AddComponent<Dailynew>();
		daily.maintime = 24;
		daily.testnew = "SpinStarted";
		GameObject wheel = new GameObject("Wheel");
		wheel.transform.parent = page.transform;
		wheel.AddComponent<Calc>().wheel = wheel.transform;
		GameObject spin = new GameObject("Spinit");
		spin.transform.parent = page.transform;
		Spinit spinit = spin.AddComponent<Spinit>();
		spinit.SpinWheel = wheel;
		spinit.BetAmount = Label("BetAmount", page.transform);
		spinit.TotalMoney = Label("TotalMoney", page.transform);
		spinit.GetNo = Label("GetNo", page.transform);
		spinit.GetCoins = Label("GetCoins", page.transform);

		bar.SetActive(true);
		page.SetActive(true);
		EngineHost.Run(1f);
		Console.WriteLine("Lives: " + lives.GetComponent<TextMesh>().text + "  next life in " + timer.GetComponent<TextMesh>().text);
		Console.WriteLine("Coins: " + coins.GetComponent<TextMesh>().text);
		Console.WriteLine("Spin: " + spinit.BetAmount.GetComponent<TextMesh>().text);

		EngineHost.Click(spin);
		EngineHost.Run(10f);
		Console.WriteLine("Wheel stopped at " + wheel.transform.eulerAngles.z.ToString("0.0", CultureInfo.InvariantCulture)
			+ " degrees: x" + spinit.GetNo.GetComponent<TextMesh>().text + ", paid" + spinit.GetCoins.GetComponent<TextMesh>().text);
		Console.WriteLine("Coins: " + coins.GetComponent<TextMesh>().text);
	}
}

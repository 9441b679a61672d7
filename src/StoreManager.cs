using UnityEngine;

/// <summary>
/// Coins, lives and boosters kept in PlayerPrefs under the keys below.
/// </summary>
public class StoreManager
{
	public const string KEY_COINS = "Coins";
	public const string levelsUnlockedStr = "levelsUnlocked";
	public const string levelstarsStr = "levelstars";
	public const string PURCHASE_UNLIMITEDLIVES = "PurchaseUnlimitedLives";
	public const string timeForUnlimitedLives = "timeForUnlimitedLives";

	// Booster names: the strip buttons are named after them and BoosterStrip.HiLightIcon compares them.
	public const string LOLYPOP = "loly_pwr";
	public const string MAGICBALL = "magic_pwr";
	public const string ROCKET_H = "rocketH_pwr";
	public const string ROCKET_V = "rocketV_pwr";
	public const string CHOCO_PLUS_PWR = "chocoplus_pwr";
	public const string FREESWITCH = "freeSwitch_pwr";
	public const string CHOCOGRID = "chocogrid_pwr";
	public const string COLORCHANGER = "colorchanger_pwr";

	/// <summary>
	/// Coins for one pack of a strip booster.
	/// </summary>
	const int BOOSTER_PACK_COST = 100;

	public static int NoOfLives = CountTimer.MAX_NO_OF_LIVES;
	public static int isBooster1_selected, isBooster2_selected, isBooster3_selected;

	public static int SHOWCOINS()
	{
		return PlayerPrefs.GetInt(KEY_COINS);
	}

	public static void SaveCoins(int coins)
	{
		PlayerPrefs.SetInt(KEY_COINS, coins);
		ListenerClass.sendEventTypeOf(M3MEvents.COINS_UPDATED, null);
	}

	/// <summary>
	/// showAlert tells the player with a toast, as after a purchase.
	/// </summary>
	public static void AddCoins(int coins, bool showAlert)
	{
		SaveCoins(SHOWCOINS() + coins);
		if (showAlert)
			Ingamealert.Showalertpage(coins + " Coins Added", string.Empty);
	}

	/// <summary>
	/// Deducts the coins and returns true only when there are enough.
	/// </summary>
	public static bool CHECK_COINS_AND_DEDUCT(int coins)
	{
		int have = SHOWCOINS();
		if (have < coins)
			return false;
		SaveCoins(have - coins);
		return true;
	}

	public static int GET_BOOSTER1_SAVED() { return PlayerPrefs.GetInt("Booster1"); }
	public static int GET_BOOSTER2_SAVED() { return PlayerPrefs.GetInt("Booster2"); }
	public static int GET_BOOSTER3_SAVED() { return PlayerPrefs.GetInt("Booster3"); }
	public static void SET_BOOSTER1(int count) { PlayerPrefs.SetInt("Booster1", count); }
	public static void SET_BOOSTER2(int count) { PlayerPrefs.SetInt("Booster2", count); }
	public static void SET_BOOSTER3(int count) { PlayerPrefs.SetInt("Booster3", count); }

	/// <summary>
	/// Counts of the eight strip boosters, in the order LOLYPOP ... COLORCHANGER.
	/// </summary>
	public static int[] getBoosterArray()
	{
		return PlayerPrefsX.GetIntArray("powerPacks", 0, 8);
	}

	public static void saveBoosterArray(int[] packs)
	{
		PlayerPrefsX.SetIntArray("powerPacks", packs);
	}

	// Each pays for one pack of its booster; false when the coins are short.
	public static bool GET_LOLYPOP() { return CHECK_COINS_AND_DEDUCT(BOOSTER_PACK_COST); }
	public static bool GET_MAGICALBALL() { return CHECK_COINS_AND_DEDUCT(BOOSTER_PACK_COST); }
	public static bool GETROWCLEAR_BOOSTER() { return CHECK_COINS_AND_DEDUCT(BOOSTER_PACK_COST); }
	public static bool GETCOLUMNCLEAR_BOOSTER() { return CHECK_COINS_AND_DEDUCT(BOOSTER_PACK_COST); }
	public static bool GET_CHOCOPLUSPOWER() { return CHECK_COINS_AND_DEDUCT(BOOSTER_PACK_COST); }
	public static bool GET_FREESWITCH() { return CHECK_COINS_AND_DEDUCT(BOOSTER_PACK_COST); }
	public static bool GET_CHOCOGRID() { return CHECK_COINS_AND_DEDUCT(BOOSTER_PACK_COST); }
	public static bool GET_COLORCHANGER() { return CHECK_COINS_AND_DEDUCT(BOOSTER_PACK_COST); }
}

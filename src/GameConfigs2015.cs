using System;
using System.Collections.Generic;
using Parse;
using UnityEngine;

/// <summary>
/// Server-side counters (level fails, loads, quits, purchases, others), more-games data and the
/// events raised for pushes and claims.
/// </summary>
public class GameConfigs2015
{
	public static GameConfigs2015 mee = new GameConfigs2015();

	public static ParseObject myLFs = new ParseObject("LevelFails");
	public static ParseObject myLL = new ParseObject("LevelLoads");
	public static ParseObject myQuits = new ParseObject("LevelQuits");
	public static ParseObject myPurchases = new ParseObject("Purchases");
	public static ParseObject myOthers = new ParseObject("Others");

	public static string[] allMoregamesImgData = new string[0];
	public static string[] allMoregamesLinkData = new string[0];
	public static Dictionary<string, Texture2D> allMoreGameImages = new Dictionary<string, Texture2D>();
	public static string DownLoadFreegameData = string.Empty;
	public static string DownLoadFreegameImg = string.Empty;

	public static string PushNotifInappProductID = string.Empty;
	public static int PushNotifInappCoins;

	// Plain delegates so gameConfigs and the device callbacks can raise them.
	public static Action CheckSkipLevelEvent;
	public static Action ClaimedSuccessEvent;
	public static Action PushNotifEvt_ForInappStart;

	public bool GotUnlimitedLives;
	public bool DiscountPush;
}

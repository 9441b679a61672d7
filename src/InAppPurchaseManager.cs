/*
 * Runs Google Play in-app billing and turns consumed purchases into coins, lives and analytics
 * counters. Start initializes billing, subscribes to the billing events and queries inventory five
 * seconds later. A successful purchase is consumed right away, and rewards are granted only in
 * consumePurchaseSucceededEvent. Inventory results consume any leftover purchases and cache each
 * product's price in PlayerPrefs under its productId. A push-notification event can also start a
 * purchase; OnDestroy removes every subscription made in Awake and Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InAppPurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it stays null for callers that run before this object's first frame.
	/// </summary>
	public static InAppPurchaseManager mee;
	public static List<GoogleSkuInfo> storeProducts;
	public static string pricesArrayKey = "pricesArrayKey";
	public static string[] allSkus = new string[]{"com.daldalor.fruitjuice.bunch","com.daldalor.fruitjuice.pack", "com.daldalor.fruitjuice.pile", "com.daldalor.fruitjuice.satchel","com.daldalor.fruitjuice.bundle", "com.daldalor.fruitjuice.chest"};
	public static List<string> prices = new List<string>();
	private int[] coinsToGive = new int[]{75,400,825,1575,4425,6000,9999};
	
	void Awake()
	{
		GameConfigs2015.PushNotifEvt_ForInappStart += startInappBuy;
	}
	void Start()
	{
		mee = this;

		// Overwrites the stored prices array with three fixed entries on every start.
		string[] Pricess = new string[3]{"1","2","3"};
		PlayerPrefsX.SetStringArray(pricesArrayKey,Pricess);

		//Your public key from the developer portal keep inside quotes
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(publicKey);
		
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		// Waits five seconds before the first inventory query.
		Invoke("initQueryInventory",5);
	}

	void OnDestroy()
	{
		GameConfigs2015.PushNotifEvt_ForInappStart -= startInappBuy;
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// Counts the push-started attempt on the purchase record when one exists, then buys the
	/// product named by GameConfigs2015.PushNotifInappProductID.
	/// </summary>
	void startInappBuy(){
		if(GameConfigs2015.myPurchases != null){
			GameConfigs2015.myPurchases.Increment("PushInappStart");
			GameConfigs2015.myPurchases.SaveAsync();
		}
		GoogleIAB.purchaseProduct( GameConfigs2015.PushNotifInappProductID );
	}

    void initQueryInventory ()
    {
        
        GoogleIAB.queryInventory(allSkus);
    }

	void billingSupportedEvent()
	{
		Debug.Log("Iaplog billingSupportedEvent");
	}
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log("Iaplog billingNotSupportedEvent: " + error);
	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log("Iaplog purchased Item=" + purchase.productId);
		// Consuming makes the product buyable again; coins arrive only when the consume-succeeded
		// event fires.
		GoogleIAB.consumeProduct(purchase.productId);
		InitializeParseUser.storeAnlyticsData("paidS");
	}

	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
		InitializeParseUser.storeAnlyticsData("paidF"+response);
		// Re-queries inventory after a failure so purchases the store still holds unconsumed get
		// consumed and rewarded.
		GoogleIAB.queryInventory(allSkus);
	}
	
	
	
	void queryInventoryFailedEvent( string error )
	{
	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		
		// Replaces the cached product list on each successful query.
		storeProducts = skus;
		foreach (GooglePurchase purchase in purchases)
		{
			GoogleIAB.consumeProduct(purchase.productId);
		}

			// Stores each price string under its own productId, so a UI can read it with
			// PlayerPrefs.GetString(productId).
			foreach (GoogleSkuInfo sku in skus)
			{
				PlayerPrefs.SetString(sku.productId , sku.price);
			}
	}
	
	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		// Matches the consumed product against the fixed SKU list by index; the first match in the
		// chain wins and later branches are skipped.
		if(purchase.productId == allSkus[0]){
			StoreManager.AddCoins(75,true);
		}else if(purchase.productId == allSkus[1]){
			StoreManager.AddCoins(400,true);
		}else if(purchase.productId == allSkus[2]){
			StoreManager.AddCoins(825,true);
			// The third pack also sets the unlimited-lives timer to 6, stamps the purchase time,
			// adds 5 lives and sets Limit to 2.
			PlayerPrefs.SetInt(StoreManager.timeForUnlimitedLives, 6);
			PlayerPrefs.SetString(StoreManager.PURCHASE_UNLIMITEDLIVES, DateTime.Now.ToString());
			CountTimer.Instance.AddLives(5);
			PlayerPrefs.SetFloat("Limit", 2);
		}else if(purchase.productId == allSkus[3]){
			StoreManager.AddCoins(1575,true);
		}else if(purchase.productId == allSkus[4]){
			StoreManager.AddCoins(4425,true);
			// The fifth pack stamps the unlimited-lives time and adds 5 lives like the third, but
			// sets Limit to 24 and leaves timeForUnlimitedLives unchanged.
			PlayerPrefs.SetString(StoreManager.PURCHASE_UNLIMITEDLIVES, DateTime.Now.ToString());
			CountTimer.Instance.AddLives(5);
			PlayerPrefs.SetFloat("Limit", 24);
		}else if(purchase.productId == allSkus[5]){
			StoreManager.AddCoins(6000,true);
		}else if(allSkus.Length > 6 && purchase.productId == allSkus[6] && Application.loadedLevelName == "InGame"){
			StoreManager.AddCoins(9999,true);
		}else if(allSkus.Length > 7 && purchase.productId == allSkus[7]){
			StoreManager.AddCoins(4425,true);
		}else if(allSkus.Length > 8 && purchase.productId == allSkus[8] && Application.loadedLevelName == "LevelSelection"){
			StoreManager.AddCoins(4425,true);
		}else if(allSkus.Length > 9 && purchase.productId == allSkus[9]){
			StoreManager.AddCoins(6000,true);
		}else if(allSkus.Length > 10 && purchase.productId == allSkus[10]){
			StoreManager.AddCoins(9999,true);
		}else if(allSkus.Length > 11 && purchase.productId == allSkus[11]){
			StoreManager.AddCoins(1500,true);
		}
		else if(purchase.productId == gameConfigs.currentSale_ForStore_Vo.productID)
			StoreManager.AddCoins(gameConfigs.currentSale_ForStore_Vo.coins,true);
		else if(purchase.productId == gameConfigs.currentSale_LS_Vo.productID)
			StoreManager.AddCoins(gameConfigs.currentSale_LS_Vo.coins,true);
		else if(purchase.productId == gameConfigs.currentSale_ManyLF_Vo.productID)
			StoreManager.AddCoins(gameConfigs.currentSale_ManyLF_Vo.coins,true);

		// Checked separately from the chain above, so it also runs when a fixed SKU or a sale
		// product has already matched.
		if(purchase.productId == GameConfigs2015.PushNotifInappProductID){
			StoreManager.AddCoins(GameConfigs2015.PushNotifInappCoins,true);
			PushNotificator.setPushTag("CS" + 3,"1");
			if(GameConfigs2015.myPurchases != null){
				GameConfigs2015.myPurchases.Increment("PushInappDone");
				GameConfigs2015.myPurchases.SaveAsync();
			}
		}

		// In InGame nothing is closed; in LevelSelection the purchase panel closes unless the
		// discount board is showing.
		if (Application.loadedLevelName == "InGame" )
		{

		} else if (Application.loadedLevelName == "LevelSelection" && !TargetBoard.DIscountShowing)
		{
			onMouseDownFun.LS_PUR_CLOSE ();		
		}
		// Any consumed purchase marks NoAdsDone as "true", whatever the product.
		PlayerPrefs.SetString (gameConfigs.NoAdsDone, "true");
		
		InitializeParseUser.storeAnlyticsData("paidConsume");
		Debug.Log("Iaplog mycoins after purchase=" + StoreManager.SHOWCOINS());
		// Counts the purchase against the current level, with the key prefixed "LOD" for on-demand
		// levels and "L" otherwise, and always adds to PTotal.
		if(!TargetBoard.isOnDemandLevel)
		{
			if(GameConfigs2015.myPurchases != null){
				GameConfigs2015.myPurchases.Increment("L"+MironoLevelParserXML.currentLevel);
				GameConfigs2015.myPurchases.Increment("PTotal");
				GameConfigs2015.myPurchases.SaveAsync();
			}
		}else
		{
			if(GameConfigs2015.myPurchases != null){
				GameConfigs2015.myPurchases.Increment("LOD"+MironoLevelParserXML.currentLevel);
				GameConfigs2015.myPurchases.Increment("PTotal");
				GameConfigs2015.myPurchases.SaveAsync();
			}
		}
		// Keeps a running purchase count and sends it as a push tag, so a stored 2 becomes 3 and
		// the tag value is "3".
		PlayerPrefs.SetInt("allpaids",PlayerPrefs.GetInt("allpaids",0) + 1);
		PushNotificator.setPushTag("PAIDS",PlayerPrefs.GetInt("allpaids").ToString());
	}
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
}

// Stand-in for Prime31's Google Play In-App Billing plugin (global namespace, as the game's copy has it). It answers
// unpaid: purchaseProduct ends in purchaseFailedEvent and nothing is owned. Only a test's call to TestMarkPaid(sku)
// pays for one purchase of that product; that purchase then succeeds, the product is owned until consumeProduct
// (consumePurchaseSucceededEvent). queryInventory reports the skus it was asked about and the owned ones among them.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class AbstractManager : UnityEngine.MonoBehaviour
	{
	}
}

public class GooglePurchase
{
	public string productId { get; set; }
}

public class GoogleSkuInfo
{
	public string productId { get; set; }
	public string price { get; set; }
}

#pragma warning disable CS0067
public class GoogleIABManager : Prime31.AbstractManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported()
	{
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}

	internal static void PurchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
	}

	internal static void PurchaseFailed(string error, int response)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
	}

	internal static void ConsumeSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
	}

	internal static void ConsumeFailed(string error)
	{
		if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
	}
}

public class GoogleIAB
{
	static readonly List<string> paid = new List<string>();
	static readonly List<string> owned = new List<string>();

	public static void TestMarkPaid(string sku)
	{
		paid.Add(sku);
	}

	public static void init(string publicKey)
	{
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			infos.Add(new GoogleSkuInfo { productId = sku, price = "" });
			if (owned.Contains(sku)) purchases.Add(new GooglePurchase { productId = sku });
		}
		GoogleIABManager.QueryInventorySucceeded(purchases, infos);
	}

	public static void purchaseProduct(string sku)
	{
		if (!paid.Remove(sku))
		{
			GoogleIABManager.PurchaseFailed("Purchase not paid", 1);
			return;
		}
		owned.Add(sku);
		GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		if (owned.Remove(sku)) GoogleIABManager.ConsumeSucceeded(new GooglePurchase { productId = sku });
		else GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
	}
}

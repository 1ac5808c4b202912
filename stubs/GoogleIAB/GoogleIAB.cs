// Stand-in for the Google Play billing plugin's calls (GoogleIAB). Answers unpaid: billing is
// supported, the inventory query lists the asked skus with no purchases, every purchase and
// consume fails. Answers come through GoogleIABManager's events on a later frame, as the plugin's do.
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	const string price = "0.99";
	const string noPayment = "Payments are not possible in this build";

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init");
		GoogleIABManager.post(() => GoogleIABManager.billingSupported());
	}

	public static void queryInventory(string[] skus)
	{
		var infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo { productId = sku, title = sku, price = price });
		GoogleIABManager.post(() => GoogleIABManager.inventory(new List<GooglePurchase>(), infos));
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct " + sku + ": failed, unpaid");
		GoogleIABManager.post(() => GoogleIABManager.purchaseFailed(noPayment));
	}

	public static void consumeProduct(string sku)
	{
		GoogleIABManager.post(() => GoogleIABManager.consumeFailed("No purchase of " + sku + " to consume"));
	}
}

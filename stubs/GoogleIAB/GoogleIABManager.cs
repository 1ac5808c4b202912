// Stand-in for the Google Play billing plugin's event manager (GoogleIABManager). A MonoBehaviour
// kept across scenes that raises the queued answers of GoogleIAB in its Update, one frame later.
// Each call drops the handlers of destroyed objects, and a new manager (after an engine reset)
// starts with an empty queue.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	static GoogleIABManager instance;
	static List<Action> queue = new List<Action>();

	internal static void post(Action a)
	{
		if (instance == null) {
			queue.Clear();
			GameObject go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<GoogleIABManager>();
		}
		queue.Add(a);
		billingSupportedEvent = live(billingSupportedEvent);
		billingNotSupportedEvent = live(billingNotSupportedEvent);
		queryInventorySucceededEvent = live(queryInventorySucceededEvent);
		queryInventoryFailedEvent = live(queryInventoryFailedEvent);
		purchaseSucceededEvent = live(purchaseSucceededEvent);
		purchaseFailedEvent = live(purchaseFailedEvent);
		consumePurchaseSucceededEvent = live(consumePurchaseSucceededEvent);
		consumePurchaseFailedEvent = live(consumePurchaseFailedEvent);
	}

	static T live<T>(T e) where T : Delegate
	{
		if (e == null)
			return null;
		Delegate res = null;
		foreach (Delegate d in e.GetInvocationList())
			if (!(d.Target is UnityEngine.Object o) || o)
				res = Delegate.Combine(res, d);
		return (T)res;
	}

	internal static void billingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void inventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }
	internal static void purchaseFailed(string reason) { if (purchaseFailedEvent != null) purchaseFailedEvent(reason); }
	internal static void consumeFailed(string reason) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(reason); }

	void Update()
	{
		var due = new List<Action>(queue);
		queue.Clear();
		foreach (Action a in due)
			a();
	}
}

/*
 * Implements the shop on Google Play billing through the GoogleIAB plugin. Setup subscribes to the
 * manager's events and calls init with appKey; a billing-supported reply queries the inventory for
 * skus, and a successful query builds the Product list, consumes consumables, reports owned
 * non-consumables as purchased, fires shopReady and sets settedUp. Each request is bracketed by
 * addWaitingLock before the call and removeWaitingLock in the handler that ends it, so a new
 * request path needs the same pairing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayShop : AbstractShop
{
	private bool canMakePayments;
	
	private string appKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	protected override void doStartSetup()
	{
		GoogleIABManager.billingSupportedEvent += HandleGoogleIABManagerbillingSupportedEvent;
		
		GoogleIABManager.billingNotSupportedEvent += HandleGoogleIABManagerbillingNotSupportedEvent;

		GoogleIABManager.queryInventorySucceededEvent += HandleGoogleIABManagerqueryInventorySucceededEvent;

		GoogleIABManager.queryInventoryFailedEvent += HandleGoogleIABManagerqueryInventoryFailedEvent;

		GoogleIABManager.purchaseSucceededEvent += HandleGoogleIABManagerpurchaseSucceededEvent;

		GoogleIABManager.purchaseFailedEvent += HandleGoogleIABManagerpurchaseFailedEvent;

		GoogleIABManager.consumePurchaseSucceededEvent += HandleGoogleIABManagerconsumePurchaseSucceededEvent;

		GoogleIABManager.consumePurchaseFailedEvent += HandleGoogleIABManagerconsumePurchaseFailedEvent;
		
		// Taken before init; released by either the billing-supported or the billing-not-supported
		// handler.
		addWaitingLock();
		GoogleIAB.init(appKey);
		
	}

	public override bool CanMakePayments()
	{
		return canMakePayments;
	}

	public override void PurchaseProduct(string sku)
	{
		addWaitingLock();
		GoogleIAB.purchaseProduct(sku);
	}
	
	#region Events
	void HandleGoogleIABManagerconsumePurchaseFailedEvent (string obj)
	{
		removeWaitingLock();
	}

	void HandleGoogleIABManagerconsumePurchaseSucceededEvent (GooglePurchase obj)
	{	
		fireProductConsumed(obj.productId);
		removeWaitingLock();
	}

	void HandleGoogleIABManagerpurchaseFailedEvent (string obj)
	{	
		firePurchaseFailed(obj);
		removeWaitingLock();
	}

	void HandleGoogleIABManagerpurchaseSucceededEvent (GooglePurchase obj)
	{	
		// A consumable takes a second lock for the consume request and is reported through
		// fireProductConsumed only once consumption succeeds; the purchase's own lock is released
		// below in both cases.
		if (isConsumable(obj.productId))
		{
			addWaitingLock();
			GoogleIAB.consumeProduct(obj.productId);
		}
		else
		{
			fireProductPurchased(obj.productId);
		}
		
		removeWaitingLock();
	}

	void HandleGoogleIABManagerqueryInventoryFailedEvent (string obj)
	{
		fireShopNotAvailable();
		removeWaitingLock();
	}

	void HandleGoogleIABManagerqueryInventorySucceededEvent (List< GooglePurchase > arg1, List< GoogleSkuInfo > arg2)
	{
		Product[] items = new Product[arg2.Count];
		
		for (int i = 0; i < arg2.Count; i++)
		{
			items[i] = new Product(arg2[i].title,arg2[i].productId, arg2[i].price);
			
			if(isConsumable(arg2[i].productId))
			{
				// Each listed consumable is sent for consumption here, without taking a waiting
				// lock.
				GoogleIAB.consumeProduct(arg2[i].productId);
			}
			
		}
		
		foreach (GooglePurchase purchase in arg1)
		{
			// Only non-consumables in the Purchased state are replayed to listeners, and this
			// happens before shopReady fires.
			if (!isConsumable(purchase.productId) && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				fireProductPurchased(purchase.productId);
			}
		}
		
		fireShopReady(items);
		settedUp = true;
		
		removeWaitingLock();
	}

	void HandleGoogleIABManagerbillingSupportedEvent ()
	{
		canMakePayments = true;
		// The init lock is released and a new one taken, so the lock moves from init to the
		// inventory query.
		removeWaitingLock ();
		addWaitingLock();
		GoogleIAB.queryInventory(skus);
	}

	void HandleGoogleIABManagerbillingNotSupportedEvent (string obj)
	{
		canMakePayments = false;
		removeWaitingLock ();
		fireShopNotAvailable();
	}
	#endregion
}

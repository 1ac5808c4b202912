/*
 * Implements the shop on the Windows Phone 8 store through the Store class. Setup subscribes to
 * the store's events, takes a waiting lock and loads the product listings; the listing handler
 * builds the Product list, reports each product with an active license through the
 * purchase-success handler, then fires shopReady and sets settedUp. Purchases use the same success
 * handler, which fires consumed for consumables and purchased otherwise. Manual restore is
 * reported as unsupported, and owned products are instead replayed when listings load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SYMETRO.WP8Store;

public class WP8Shop : AbstractShop {
	
	private Store WP8Store;

	protected override void doStartSetup()
	{
		this.WP8Store = new Store();
		
		this.WP8Store.OnLoadedProductListings += HandleOnLoadedProductListings;
		
		this.WP8Store.OnPurchaseProductFailed += HandleOnPurchaseProductFailed;
		
		this.WP8Store.OnPurchaseProductSucceeded += HandleOnPurchaseProductSucceeded;
		
		this.WP8Store.OnLoadingProductListingFailed += HandleOnLoadingProductListingFailed;
		
		addWaitingLock();
		this.WP8Store.LoadProductListingsInformation();
	}
	
	void HandleOnPurchaseProductSucceeded (string id, string receipt)
	{
		Debug.Log ("PurchaseSuccessFull Event WP8Shop");
		if (isConsumable(id))
		{
			fireProductConsumed(id);
		}
		else
		{
			fireProductPurchased(id);
		}
		removeWaitingLock();
	}
	
	void HandleOnPurchaseProductFailed (Exception obj)
	{
		removeWaitingLock();
		firePurchaseFailed(obj.ToString());
	}
	
	void HandleOnLoadingProductListingFailed (Exception ex)
	{
		fireShopNotAvailable();
		removeWaitingLock();
	}
	
	void HandleOnLoadedProductListings (ListingInformation obj)
	{
		Dictionary<string,ProductListing> ProductListings = obj.ProductListings;
		
		// Sized from the dictionary count and filled in the order Values enumerates.
		Product[] items = new Product[ProductListings.Count];
		int counter = 0;
		foreach (ProductListing listing in ProductListings.Values)
		{
			items[counter] = new Product(listing.Name,listing.ProductId, listing.FormattedPrice);
			
			// Each product with an active license goes through the purchase-success path with an
			// empty receipt, before shopReady fires.
			if (WP8Store.GetProductLicense (listing.ProductId).IsActive)
			{
				//already bought
				HandleOnPurchaseProductSucceeded(listing.ProductId, string.Empty);
			}
			
			counter ++;
		}
		
		fireShopReady(items);
		settedUp = true;
		removeWaitingLock();
	}

	public override bool CanMakePayments()
	{
		return true;
	}

	public override void PurchaseProduct(string sku)
	{
		addWaitingLock ();
		this.WP8Store.PurchaseProduct (sku); 
	}

	public override bool CanManuallyRestoreBuys ()
	{
		return false;
	}
}

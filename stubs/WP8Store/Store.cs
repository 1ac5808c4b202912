// Stand-in for the Windows Phone 8 store plugin (SYMETRO.WP8Store). Answers unpaid: the listing
// holds the products of ProductIds (set by the tests; the app's in-app products in the real store)
// with a plain price, no licence is active and every purchase fails. Answers come on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYMETRO.WP8Store
{
	public class Store
	{
		public static string[] ProductIds = new string[0];

		public event Action<ListingInformation> OnLoadedProductListings;
		public event Action<Exception> OnLoadingProductListingFailed;
		public event Action<string, string> OnPurchaseProductSucceeded;
		public event Action<Exception> OnPurchaseProductFailed;

		public void LoadProductListingsInformation()
		{
			var info = new ListingInformation();
			foreach (string id in ProductIds)
				info.ProductListings[id] = new ProductListing { ProductId = id, Name = id, FormattedPrice = "0.99" };
			StoreCallbacks.post(() => { if (OnLoadedProductListings != null) OnLoadedProductListings(info); });
		}

		public void PurchaseProduct(string productId)
		{
			Debug.Log("WP8 Store.PurchaseProduct " + productId + ": failed, unpaid");
			StoreCallbacks.post(() => {
				if (OnPurchaseProductFailed != null)
					OnPurchaseProductFailed(new InvalidOperationException("Payments are not possible in this build"));
			});
		}

		public ProductLicense GetProductLicense(string productId)
		{
			return new ProductLicense();
		}
	}

	public class ListingInformation
	{
		public Dictionary<string, ProductListing> ProductListings = new Dictionary<string, ProductListing>();
	}

	public class ProductListing
	{
		public string ProductId { get; set; }
		public string Name { get; set; }
		public string FormattedPrice { get; set; }
	}

	public class ProductLicense
	{
		public bool IsActive { get { return false; } }
	}

	// Raises the store's answers in its Update, one frame after they were asked for; a new
	// runner (after an engine reset) starts with an empty queue.
	class StoreCallbacks : MonoBehaviour
	{
		static StoreCallbacks instance;
		static List<Action> queue = new List<Action>();

		internal static void post(Action a)
		{
			if (instance == null) {
				queue.Clear();
				GameObject go = new GameObject("WP8StoreCallbacks");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<StoreCallbacks>();
			}
			queue.Add(a);
		}

		void Update()
		{
			var due = new List<Action>(queue);
			queue.Clear();
			foreach (Action a in due)
				a();
		}
	}
}

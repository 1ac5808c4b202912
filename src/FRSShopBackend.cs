/*
 * Acts as the single persistent store front for ride unlocks. It picks a platform shop (WP8Shop on
 * Windows Phone 8, GooglePlayShop otherwise), subscribes to its events and starts setup with the
 * ride SKU list. Shop callbacks become localized alerts, unlock or lock writes in
 * CryptoPlayerPrefs, and this class's own events for UI listeners. A ride counts as unlocked only
 * while the value stored under its SKU equals the hash of the SKU plus a fixed suffix. buyRide and
 * restoreBuys forward to the chosen shop, so Awake must have run before they are called.
 */
using System.Linq;
using UnityEngine;

public class FRSShopBackend : MonoBehaviour 
{
	private const string asteroid 	  = "com.syrolin.frs.rides.asteroid";
	private const string atlantis 	  = "com.syrolin.frs.rides.atlantis";
	private const string circus 	  = "com.syrolin.frs.rides.circus";
	private const string outofspace   = "com.syrolin.frs.rides.outofspace";
	private const string thelooper 	  = "com.syrolin.frs.rides.thelooper";
	private const string jungletours  = "com.syrolin.frs.rides.jungletours";
	private const string theclock     = "com.syrolin.frs.rides.theclock";
	private const string centrifuge   = "com.syrolin.frs.rides.centrifuge";
	private const string helix        = "com.syrolin.frs.rides.helix";
	private const string springer     = "com.syrolin.frs.rides.springer";
	private const string freestyle    = "com.syrolin.frs.rides.freestyle";
	private const string blueeagle    = "com.syrolin.frs.rides.blueeagle";
	private const string mythicalbird = "com.syrolin.frs.rides.mythicalbird";
	private const string outerspace   = "com.syrolin.frs.outerspace";
	private const string tornado      = "com.syrolin.frs.tornado";
	private const string triangle     = "com.syrolin.frs.triangle";
	private const string machine      = "com.syrolin.frs.machine";
	private const string starship     = "com.syrolin.frs.starship";
	
	/// <summary>
	/// Passed as the first SKU list to StartSetup, and the purchase handler unlocks only SKUs
	/// contained here, so a new ride needs an entry in this array as well as a constant.
	/// </summary>
	private static string[] rideSkus = new string[] { asteroid, atlantis, circus, outofspace, thelooper, 
													      jungletours, theclock, centrifuge, helix, springer,
												          freestyle, blueeagle, mythicalbird, outerspace, 
														  tornado, triangle, machine, starship};
	
	private AbstractShop ShopInstance;
	
	#region Singleton
	private static FRSShopBackend _instance;
	
	/// <summary>
	/// Resolves lazily: the cached field first, then any FRSShopBackend already in the scene, and
	/// only if none exists a new GameObject with the component added, so reading it never returns
	/// null.
	/// </summary>
	public static FRSShopBackend Instance
	{
		get 
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(FRSShopBackend)) as FRSShopBackend;
			
				if(_instance == null)
					_instance = new GameObject("SHOP BACKEND").AddComponent<FRSShopBackend>();
			}
		
			return _instance;
		}
	}
	
	private void Awake()
	{
		// Reading Instance here can itself find this very component, so only a second copy is
		// destroyed; the early return keeps that copy from adding another shop and subscribing
		// twice.
		if (Instance != null && this != Instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		
		// Empty list, so no extra platform-only SKUs are passed to setup.
		string[] platformSpecificSkus = new string[]{};
		
		if (Application.platform == RuntimePlatform.WP8Player)
			ShopInstance = gameObject.AddComponent<WP8Shop>();
		else
			ShopInstance = gameObject.AddComponent<GooglePlayShop>();
		
		// Handlers are attached before StartSetup so that any event raised from setup onward
		// reaches them.
		if (ShopInstance != null)
		{
			ShopInstance.shopAvailablEvent += HandleShopInstanceshopAvailablEvent;
			
			ShopInstance.shopReady += HandleShopInstanceshopReady;
			
			ShopInstance.productPurchased += HandleShopInstanceproductPurchased;
			
			ShopInstance.purchaseFailed += HandleShopInstancepurchaseFailed;
			
			ShopInstance.productRevoked += HandleShopInstanceproductRevoked;

			ShopInstance.restoreFailed += HandleShopInstancerestoreFailed;
			
			ShopInstance.StartSetup(rideSkus, platformSpecificSkus);
			
		}
	}

	void HandleShopInstanceshopAvailablEvent(bool available)
	{
		// Only an unavailable report changes state; nothing in this class sets shopAvailability
		// back to true afterwards.
		if (!available)
		{
			shopAvailability = false;
			
			if (shopNotAvailable != null)
			{
				shopNotAvailable();
			}
		}
	}

	void HandleShopInstanceshopReady(Product[] items)
	{
		if(shopReady != null)
		{
			shopReady(items);
		}
	}	

	void HandleShopInstancerestoreFailed (string obj)
	{
		string titletext = Localization.Instance.getString("restorefailed","Restore failed");
		string messagetext = Localization.Instance.getString("reason","Reason")+": "+obj;
		string closetext = Localization.Instance.getString("close","Close");
		
		EtceteraAndroid.showAlert(titletext,messagetext,closetext);
		
		// A failed restore reaches listeners through the same purchaseFailed event as a failed
		// purchase.
		if (purchaseFailed != null)
		{
			purchaseFailed();
		}
	}

	void HandleShopInstanceproductRevoked(string sku)
	{
		lockRide(sku);
	}
	
	void HandleShopInstanceproductPurchased(string sku)
	{
		// An SKU that is already unlocked gets neither the thank-you alert nor a new unlock, so
		// purchases the shops replay during setup stay silent; the alert appears for any other
		// SKU, but only SKUs in rideSkus are then unlocked.
		if (!isRideUnlocked(sku))
		{
			string titletext = Localization.Instance.getString ("thanksforpurchase", "Thanks for your purchase!");
			string closetext = Localization.Instance.getString ("close", "Close");
			
			EtceteraAndroid.showAlert(titletext,string.Empty,closetext);
			
			if(rideSkus.Contains(sku))
			{
				unlockRide(sku);
			}
		}
	}

	void HandleShopInstancepurchaseFailed(string reason)
	{
		// The exact reason text "User aborted" suppresses the alert, but listeners still receive
		// purchaseFailed below.
		if (!reason.Equals("User aborted"))
		{
			string titletext = Localization.Instance.getString("purchasefailed","Purchase failed");
			string messagetext = Localization.Instance.getString("reason","Reason")+": "+reason;
			
			string closetext = Localization.Instance.getString("close","Close");
			
			EtceteraAndroid.showAlert(titletext,messagetext,closetext);
		}
		
		if (purchaseFailed != null)
		{
			purchaseFailed();
		}
	}
	#endregion
	
		#region Events
	public event System.Action<string> rideUnlocked;
	public event System.Action<Product[]> shopReady;
	public event System.Action shopNotAvailable;
	public event System.Action purchaseFailed;
		#endregion
	
		#region Ride Unlocking
	
	/// <summary>
	/// Writes the marker isRideUnlocked checks: under key sku, the hash of sku plus the suffix. It
	/// also writes the hash of sku mapped to a fixed text, and one pair whose key is the hash of a
	/// random integer and whose value is another random integer; isRideUnlocked reads neither extra
	/// pair.
	/// </summary>
	private void unlockRide(string sku)
	{
		if (!isRideUnlocked(sku))
		{
			GA.API.Design.NewEvent("unlockride:" + sku);
			CryptoPlayerPrefs.SetString( sku, CryptoPlayerPrefs.hashSum(sku + "cryptii") );
			CryptoPlayerPrefs.SetString( CryptoPlayerPrefs.hashSum(sku), "don't" );
			CryptoPlayerPrefs.SetString( CryptoPlayerPrefs.hashSum( Random.Range( int.MinValue, int.MaxValue ).ToString() )
				, Random.Range( int.MinValue, int.MaxValue ).ToString() );
			
			if(rideUnlocked != null)
			{
				rideUnlocked(sku);
			}
		}
	}
	
	/// <summary>
	/// Deleting the SKU key alone makes isRideUnlocked return false; the extra pairs written at
	/// unlock remain. Listeners are told through rideUnlocked, the same event as for an unlock, so
	/// a listener has to re-query isRideUnlocked to learn the new state.
	/// </summary>
	private void lockRide(string sku)
	{
		if (isRideUnlocked(sku))
		{
			CryptoPlayerPrefs.DeleteKey( sku );
			CryptoPlayerPrefs.Save();
			
			if (rideUnlocked != null)
			{
				rideUnlocked(sku);
			}
		}
	}
	
	public bool isRideUnlocked (string sku)
	{
		
		// A missing key yields the default "NULL", and the result is true only on an exact match
		// with the hash of sku plus the suffix.
		string playerPref = CryptoPlayerPrefs.GetString(sku, "NULL");
		
		if (playerPref.Equals(CryptoPlayerPrefs.hashSum(sku + "cryptii")))
		{
			return true;
		}
		
		return false;
	}
	#endregion
	
			#region External Calls
	
	/// <summary>
	/// Results arrive later through the productPurchased or purchaseFailed handlers above.
	/// </summary>
	public void buyRide(string sku)
	{
		ShopInstance.PurchaseProduct(sku);	
	}
	
		#endregion
	
			#region Public Methods
	
	/// <summary>
	/// Both shops set settedUp right after firing shopReady.
	/// </summary>
	public bool isShopAlreadyReady()
	{
		return ShopInstance.settedUp;
	}
	
	public Product[] loadedProducts()
	{
		return ShopInstance.LoadedProducts;
	}
	
	public void restoreBuys()
	{
		ShopInstance.RestoreBuys();
		GA.API.Design.NewEvent("Restoring InApps");
	}
	
	/// <summary>
	/// Starts true and is cleared only when the shop reports it cannot be used.
	/// </summary>
	public bool shopAvailability = true;
	
}
#endregion

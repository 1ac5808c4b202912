/*
 * Runs the ride carousel menu, which shows one entry of rideInfos at a time. Next and previous
 * buttons cycle through the rides, while logo fades and model slides animate each switch. The buy,
 * ride, loading and not-loaded widgets are scaled in or out according to ownership and shop state.
 * Start restores the initial ride from PlayerPrefs and then subscribes to button clicks and shop
 * backend events. Those events write prices and unlock results back through showRide, which
 * redraws the widgets for the current ride. Escape quits the application.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;



public class RideOverViewController : MonoBehaviour {
	public tk2dUIItem nextRideButton;
	public tk2dUIItem previousRideButton;
	public tk2dUIItem restoreButton;
	public tk2dUIItem facebookButton;
	public tk2dUIItem buyButton;
	public tk2dTextMesh notLoadedYet;
	public tk2dTextMesh buyPrice;
	public tk2dUIItem rideButton;
	
	public Transform newBadge;
	public Transform loadingText;
	
	public List<RideInfo> rideInfos;
	/// <summary>
	/// Index into rideInfos of the displayed ride; Start sets it to -1 until showInitialRide picks
	/// one.
	/// </summary>
	public int currentRide {
		get;
		private set;
	}
	private static readonly string lastActiveRideKey = "lastActiveRide";
	/// <summary>
	/// Model local x positions: 0 for the displayed ride, +50 and -50 for rides parked on either
	/// side.
	/// </summary>
	private static readonly float xPositionCenter = 0f;
	private static readonly float xPositionRight = 50f;
	private static readonly float xPositionleft = -50f;
	
	
	private bool shopReady = false;
	/// <summary>
	/// Time of the last accepted buy click, used to ignore repeated taps within 2 seconds.
	/// </summary>
	private float timeOnLastBuyClick;
	
	
	// Use this for initialization
	void Start () {
		
		currentRide = -1;
		
		UnityEngine.Resources.UnloadUnusedAssets();
		
		doRestoreButtonStuff();
		showInitialRide();
		registerEvents();
	}
	
	
	private void doRestoreButtonStuff() {
		Destroy(restoreButton.gameObject);
	}
	
	private void registerEvents()
    {
        rideButton.OnClick += HandleRideButtonOnClick;
        buyButton.OnClick += HandleBuyButtonOnClick;
        nextRideButton.OnClick += HandleNextRideButtonOnClick;
        previousRideButton.OnClick += HandlePreviousRideButtonOnClick;
        facebookButton.OnClickUIItem += HandleFacebookButtonOnClickUIItem;

        FRSShopBackend.Instance.shopNotAvailable += HandleFRSShopBackendInstanceShopNotAvailable;
        FRSShopBackend.Instance.rideUnlocked += HandleFRSShopBackendInstanceShopInstanceproductPurchased;
        FRSShopBackend.Instance.purchaseFailed += HandleFRSShopBackendInstancePurchaseFailed;
        // When the shop is already ready, prices are applied at once from loadedProducts instead
        // of waiting for the shopReady event.
        if (!FRSShopBackend.Instance.isShopAlreadyReady()) {
            FRSShopBackend.Instance.shopReady += HandleFRSShopBackendInstanceshopReady;
        }
		else
		{
			HandleFRSShopBackendInstanceshopReady(FRSShopBackend.Instance.loadedProducts());
		}
		
		// Shows the unavailable message right away if the backend already reports the shop as
		// unavailable.
		if(!FRSShopBackend.Instance.shopAvailability) {
            HandleFRSShopBackendInstanceShopNotAvailable();
        }
    }

    void OnDestroy()
    {
        // Removes the handlers so the backend's events no longer refer to this destroyed
        // component; the null check covers the backend instance being gone.
        var frs = FRSShopBackend.Instance;
        if (frs != null)
        {
            frs.shopNotAvailable -= HandleFRSShopBackendInstanceShopNotAvailable;
            frs.rideUnlocked -= HandleFRSShopBackendInstanceShopInstanceproductPurchased;
            frs.shopReady -= HandleFRSShopBackendInstanceshopReady;
            frs.purchaseFailed -= HandleFRSShopBackendInstancePurchaseFailed;
        }
    }
	
	
	// we neeed to do this for 2 reasons:
	// 1. show them in the intial position. eg not all models on same position
	// 2. show the last played ride, or the one with new badge
	private void showInitialRide() {
		
		// Hides every ride and its logo at once (duration 0), so none start visible in a stale
		// position.
		foreach(RideInfo ri in rideInfos) {
			ri.gameObject.SetActive(false);
			fadeOutLogo(rideIndex(ri.sku),0);
		}
		// Starts from the stored last ride, or from the first ride when nothing is stored.
		currentRide = rideIndex(getRideOfLastSession());
		
		// Only with a stored last ride can a newer ride take precedence. It must never have been
		// opened, must not have been seen in the menu yet, and must have a later yearAndMonthAdded
		// than the best so far. Example: last ride 201308, with unseen unopened rides from 201310
		// and 201402, gives 201402.
		if(hasLastSessionRide()) {
		
			string lastRideAdded = rideInfos[currentRide].sku;
			int lastRideDate = rideInfos[currentRide].yearAndMonthAdded;
			bool foundUnplayedRide = false;
			foreach(RideInfo ri in rideInfos) {
				if(ri.shouledBeMarkedAsNew()) { // did user open this ride never
					if(ri.yearAndMonthAdded > lastRideDate && !ri.hasSeenInMenu()) { // and was it added in later month?
						foundUnplayedRide = true;
						lastRideAdded = ri.sku;
						lastRideDate = ri.yearAndMonthAdded;
					}
				}
			}
			currentRide = rideIndex(lastRideAdded);
		}
		
		// With next true the chosen model slides in from x = +50.
		showRide(currentRide,true);
	}
	
	private void HandleFRSShopBackendInstancePurchaseFailed()
    {
        // After a failed purchase, redraws the current ride without animation, which shows the buy
        // button again and hides the loading text.
        showRide(currentRide,false,false);
    }

    private void HandleFRSShopBackendInstanceShopNotAvailable()
    {
        notLoadedYet.text = Localization.Instance.s("product_infos_couldnt_be_loaded", "Product infos could not be loaded");
        notLoadedYet.Commit();
    }


    private void HandleFRSShopBackendInstanceshopReady(Product[] obj)
    {
		// A null or empty product list is ignored, so shopReady stays false and the buy button
		// stays hidden.
		if(obj != null && obj.Length > 0) {
			// ToDictionary throws on duplicate keys, so every RideInfo needs a distinct sku.
			Dictionary<string,RideInfo> skuToRide = rideInfos.AsEnumerable().ToDictionary(ri => ri.sku, ri => ri);
			foreach(Product p in obj) {
				if(skuToRide.ContainsKey(p.ProductIdentifier)) {
					skuToRide[p.ProductIdentifier].Price = p.Price;
				} else {
					Debug.LogWarning("Eigentlich sollte hier Zeile 94, RideOverViewCOntroller, das Produkt erkannt werden.");
				}
			}
			shopReady = true;
			// Redraws without animation now that shopReady is true, so the price and buy button
			// replace the not-loaded text.
			showRide(currentRide,true,false);
		}
		
    }

    private void HandleFRSShopBackendInstanceShopInstanceproductPurchased(string sku)
    {
        // Animates only when the unlocked ride isn't the one already shown; showRide then switches
        // to it.
        bool animate = currentRide != rideIndex(sku);
        showRide(sku, true, animate);
    }
	
	
	private void HandleFacebookButtonOnClickUIItem (tk2dUIItem obj)
	{
		Facebook.openFacebook();
	}
	
	private void HandleRestoreButtonOnClickUIItem (tk2dUIItem obj)
	{
		FRSShopBackend.Instance.restoreBuys();
	}

	// BUTTON BUY -------------------------------------------
	void HandleBuyButtonOnClick ()
	{
		// Accepts a click only after more than 2 seconds since the last accepted one.
		// timeOnLastBuyClick starts at 0, so clicks in the first 2 seconds of Time.time are
		// ignored too.
		if(Time.time - timeOnLastBuyClick > 2) {
			rideInfos[currentRide].buy();
			// The badge and buy button collapse and the loading text grows until a shop event
			// calls showRide again.
			setVisiblityOfNewBadge(false);
			setVisibilityOfBuy(false);
			setVisibilityOfLoading(true);
			
			timeOnLastBuyClick = Time.time;
		}
	}

	// BUTTON RIDE ------------------------------------------
	void HandleRideButtonOnClick ()
	{
		if(rideInfos[currentRide].userOwns()) {
			rideButton.gameObject.SetActive(false);
			// Duration 0 sets the loading scale at once, because the scene load starts right
			// after.
			setVisibilityOfLoading(true,0);
			// Stored before loading so the next visit to this menu starts on this ride.
			setLastSessionRide(rideInfos[currentRide].sku);
			rideInfos[currentRide].open();
		}
	}
	
	// BUTTON NEXT ------------------------------------------
	void HandleNextRideButtonOnClick ()
	{
		calcNextRideIndex(true);
		showRide(currentRide,true);
	}
	
	// BUTTON BACK ------------------------------------------
	void HandlePreviousRideButtonOnClick ()
	{
		calcNextRideIndex(false);
		showRide(currentRide,false);
	}
	
	// LAST RIDE ---------------------------------------------
	private string getRideOfLastSession() {
		return PlayerPrefs.GetString(lastActiveRideKey,rideInfos[0].sku);
	}
	
	// LAST RIDE ---------------------------------------------
	private void setLastSessionRide(string s) {
		Debug.Log("setLastSessionRide(" + s + ")");
		PlayerPrefs.SetString(lastActiveRideKey,s);
		PlayerPrefs.Save();
	}
	
	private bool hasLastSessionRide() {
		return PlayerPrefs.HasKey(lastActiveRideKey);
	}
	
	// INDEX / SKU CONVERSION --------------------------
	public int rideIndex(string sku) {
		// FindIndex gives -1 for an unknown sku; clamping turns that into 0, so the first ride is
		// shown.
		return Mathf.Max(0,rideInfos.FindIndex(a => a.sku.Equals(sku)));
	}
	

	
	
	private void calcNextRideIndex(bool next) {
		int newIndex = 0;
		if(next) {
			// Wraps at both ends: with 4 rides, next from 3 gives 0 and previous from 0 gives 3.
			newIndex = (currentRide == rideInfos.Count -1 ? 0 : currentRide + 1);
		} else {
			newIndex = (currentRide == 0 ? rideInfos.Count-1 : currentRide -1);
		}
		currentRide = newIndex;
	}

	public void showRide(string sku, bool next, bool animate = true) {
		showRide(rideIndex(sku),next,animate);
	}

	// this method is called whenever we want to change the ride
	// animation is either moving from right or left with the parameter "next"
	// (true = left, false = right)
	private void showRide(int index, bool next, bool animate = true) {
		// Marking the ride as seen here stops showInitialRide from preferring it later as a newer
		// ride.
		rideInfos[index].setSeenInMenu();
	
		for(int i = 0; i < rideInfos.Count; i++) {
			if(i == index) { // items of current ride
				// new badge
				
				setVisiblityOfNewBadge(shopReady && rideInfos[i].shouledBeMarkedAsNew());
				
				// logo
				if(animate) {
					fadeInLogo(i);
					moveInModel(i,next);
				}
				
				
				// ride/buy button
				bool userOwns = rideInfos[i].userOwns();
				if(!userOwns) {
					// The price starts as "n/a" until the shop supplies one, and is written after
					// a delay.
					setPriceTag(rideInfos[i].Price);
				}
				
				setVisibilityOfLoading(false);
				setVisiblityOfRide(userOwns);
				
				
				// Shop ready and not owned shows buy. Owned hides both buy and not-loaded. Shop
				// not ready and not owned shows the not-loaded text in place of buy.
				if(shopReady) {
					if(!userOwns) {
						setVisibilityOfBuy(true);
						setVisibilityOfNotLoaded(false);
					} else {
						setVisibilityOfBuy(false);
						setVisibilityOfNotLoaded(false);
					}
				} else {
					setVisibilityOfNotLoaded(!userOwns);
					setVisibilityOfBuy(false);
				}
				
				
			} else { // items of other rides
				// Every other ride fades its logo and slides its model toward the side opposite
				// the entry side.
				fadeOutLogo(i);
				moveOutModel(i,!next,1);
			}
		}
		// Needed when called by sku or from shop events, where index can differ from currentRide.
		if(index != currentRide) {
			currentRide = index;
		}
	}
	
	private void setPriceTag(string price) {
		StartCoroutine(setPriceTag(price,0.5f));
	}
	
	// price tag is not filled when it is invisible. dont know why
	private IEnumerator setPriceTag(string price, float wait) {
		yield return new WaitForSeconds(wait);
		buyPrice.text = price;
		buyPrice.Commit();
	}
	
	private void setVisibilityOfLoading(bool visible, float duration = -1) {
		Vector3 targetScale = visible ? new Vector3(1,1,1) : new Vector3(0,0,0);
		// -1 selects the default duration: 1 second to show, 0.5 seconds to hide.
		duration = (duration == -1) ? (visible ? 1 : 0.5f) : duration;
		if(loadingText != null) {
			scaleItem(loadingText.transform,targetScale,duration,GoEaseType.ElasticInOut);
		}
	}
	
	private void setVisibilityOfBuy(bool visible) {
		Vector3 targetScale = visible ? new Vector3(1,1,1) : new Vector3(0,0,0);
		float duration = visible ? 1 : 0.5f;
		scaleItem(buyButton.transform,targetScale,duration,GoEaseType.ElasticInOut);
	}
	
	private void setVisiblityOfRide(bool visible) {
		Vector3 targetScale = visible ? new Vector3(1,1,1) : new Vector3(0,0,0);
		float duration = visible ? 1 : 0.5f;
		scaleItem(rideButton.transform,targetScale,duration,GoEaseType.ElasticInOut);
	}
	
	private void setVisibilityOfNotLoaded(bool visible) {
		Vector3 targetScale = visible ? new Vector3(1,1,1) : new Vector3(0,0,0);
		float duration = visible ? 1 : 0.5f;
		scaleItem(notLoadedYet.transform,targetScale,duration,GoEaseType.ElasticInOut);
	}
	
	private void setVisiblityOfNewBadge(bool visible) {
		Vector3 targetScale = visible ? new Vector3(1,1,1) : new Vector3(0,0,0);
		float duration = visible ? 1 : 0.1f;
		scaleItem(newBadge,targetScale,duration,GoEaseType.BounceOut);
	}
	
	/**
	* removes the current tween and creates a new one to scale the object
	*/
	private void scaleItem (Transform item, Vector3 targetScale, float duration, GoEaseType easeType = GoEaseType.ElasticInOut) {
		// Killing earlier tweens first stops overlapping calls from fighting over the scale.
		Go.killAllTweensWithTarget(item);
		// The item first shrinks to zero over half the duration, then a delayed tween grows it to
		// the target over the second half. For example, duration 1 gives 0.5 s of shrinking, then
		// 0.5 s easing to scale 1. Duration 0 just sets the scale.
		if(duration != 0) {
			Go.to(item,duration/2f,new GoTweenConfig().setEaseType(GoEaseType.ExpoInOut).scale(Vector3.zero,false));
			Go.to(item,duration/2f,new GoTweenConfig().setDelay(duration/2f).setEaseType(easeType).scale(targetScale,false));
		} else {
			item.localScale = targetScale;
		}
	}
	
	// method to make sure the animation is done clean
	private void fadeInLogo(int index) {
		rideInfos[index].logo.gameObject.SetActive(true);
		fadeLogo(index,1,1);
	}
	
	// method to make sure the animation is done clean
	private void fadeOutLogo(int index, float duration = 0.5f) {
		// The logo object is deactivated only after the fade completes, or at once when duration
		// is 0.
		System.Action<AbstractGoTween> onComplete = (obj) => {
			rideInfos[index].logo.gameObject.SetActive(false);
		};
		if(duration == 0) {
			onComplete(null);
		}else {
			fadeLogo(index,0, duration, onComplete);
		}
	}

	
	// actual fading of the logo
	private void fadeLogo(int index, float targetAlpha, float duration, System.Action<AbstractGoTween> onComplete = null) {
		// Keeps the logo's current RGB and tweens only alpha.
		Color c = rideInfos[index].logo.color;
		c.a = targetAlpha;
		Go.killAllTweensWithTarget(rideInfos[index].logo);
		Go.to(rideInfos[index].logo,duration,new GoTweenConfig()
			.onComplete(onComplete)
			.setEaseType(GoEaseType.ExpoInOut)
			.colorProp("color",c,false));
	}
	
	private void moveOutModel(int index, bool rightDirection, float duration = 1) {
		// Rides without a model are skipped.
		if(rideInfos[index].model != null) {
			Vector3 newPos = rideInfos[index].model.localPosition;
			// rightDirection true parks the model at x = +50, false at -50; the whole ride object
			// is deactivated when the slide ends.
			newPos.x = (rightDirection ? xPositionRight : xPositionleft);
			moveToModel(index,newPos,(obj) => { rideInfos[index].gameObject.SetActive(false);},duration);
		}
	}

	private void moveInModel(int index, bool fromRight) {
		Vector3 onOtherSide = rideInfos[index].model.localPosition;
		onOtherSide.x = (fromRight ? xPositionRight : xPositionleft);
		// Snaps the model to the entry side first, so the slide always starts off-screen; then it
		// activates the ride and tweens it to x = 0 over 1 second.
		placeModelTo(index, onOtherSide);
		
		Vector3 center = onOtherSide;
		center.x = xPositionCenter;
		rideInfos[index].gameObject.SetActive(true);
		moveToModel(index,center,null,1);
	}
	
	private void moveToModel(int index, Vector3 pos, System.Action<AbstractGoTween> onComplete = null, float duration = 1) {
		Go.killAllTweensWithTarget(rideInfos[index].model);
		Go.to(rideInfos[index].model,duration,new GoTweenConfig().onComplete(onComplete).setEaseType(GoEaseType.ExpoInOut).localPosition(pos,false));
	}
	
	private void placeModelTo(int index, Vector3 pos) {
		rideInfos[index].model.localPosition = pos;
	}
	
	
	
	private void moveToModel(int index, float posX) {
		Vector3 newPos = rideInfos[index].model.localPosition;
		newPos.x = posX;
		
		moveToModel(index,newPos);
	}
	
	private void placeModelTo(int index, float posX) {
		Vector3 newPos = rideInfos[index].model.localPosition;
		newPos.x = posX;
		
		placeModelTo(index, newPos);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}

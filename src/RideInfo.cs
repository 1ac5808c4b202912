/*
 * Describes one ride that can be bought, and keeps per-ride flags in PlayerPrefs under keys built
 * from its sku: whether it was ever opened and whether it was shown in the menu. A ride counts as
 * owned if it is free or the shop backend reports it unlocked.
 */
using UnityEngine;


public class RideInfo : MonoBehaviour {
	public string name;
	public string sku;
	public string sceneName;
	public tk2dSprite logo;
	public Transform model;
	public bool markableAsNew = false;
	public bool isFree = false;
	
	private string _price = "n/a";
	
	public int yearAndMonthAdded = 201308;
	
	public bool userOwns() {
		return isFree || FRSShopBackend.Instance.isRideUnlocked(sku);
	}
	
	public void open() {
		PlayerPrefs.SetInt("opened_" + sku,1);
		Application.LoadLevel(sceneName);
	}
	
	public void buy() {
		FRSShopBackend.Instance.buyRide(sku);
	}
	
	public bool shouledBeMarkedAsNew() {
		// Once open() has stored the opened key, the ride is no longer marked as new.
		return markableAsNew && !didUserOpenOnce();
	}
	
	
	public bool hasSeenInMenu() {
		return PlayerPrefs.HasKey("seen_in_menu_" + sku);
	}
	
	public void setSeenInMenu() {
		PlayerPrefs.SetInt("seen_in_menu_" + sku,1);
	}
	
	private bool didUserOpenOnce() {
		// GetInt returns 0 for a missing key, so a ride that was never opened gives false.
		return PlayerPrefs.GetInt("opened_" + sku) == 1;
	}
	
	public string Price {
		get {
			return _price;
		}
		
		set {
			_price = value;
		}
	}
}

/*
 * Base class for in-app stores. Subclasses implement setup, the payment check and purchases, and
 * report results through the protected fire methods, which raise the public events game code
 * subscribes to. StartSetup stores the product ids and runs the subclass setup. fireShopReady
 * marks setup as done and keeps the loaded products. A list of lock entries counts the operations
 * still running, which the Waiting property reports.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AbstractShop : MonoBehaviour {

    /// <summary>
    /// Works as a counter. Each lock adds a true and each release removes one, and removing from an
    /// empty list does nothing.
    /// </summary>
    protected List<bool> waitingLocks = new List<bool>();

    protected string[] skus = new string[]{};
    protected string[] consumableSkus = new string[] { };

    public delegate void ProductDelegate(string sku);
    public delegate void ItemsLoaded(Product[] items);
    public delegate void ShopAvailablability(bool available);
    public event ProductDelegate productConsumed;
    public event ProductDelegate productPurchased;
    public event ProductDelegate productRevoked;
    public event System.Action<string> restoreFailed;
    public event ItemsLoaded shopReady;
    public event ShopAvailablability shopAvailablEvent;
    public event ProductDelegate purchaseFailed;

    private Product[] _loadedProducts;
    public Product[] LoadedProducts {get{ return _loadedProducts; }}

    void Awake()
    {
        // The shop starts not set up and counted as available until fireShopNotAvailable runs.
        this.settedUp = false;
        this.shopAvailable = true;
    }

    public abstract bool CanMakePayments();
    public abstract void PurchaseProduct(string sku);

    public bool settedUp { get; protected set; }
    public bool shopAvailable { get; protected set; }
    public bool Waiting {
        get {
            return waitingLocks.Count != 0;
        }
    }
    protected void addWaitingLock() {
        this.waitingLocks.Add(true);
    }
    protected void removeWaitingLock() {
        this.waitingLocks.Remove(true);
    }

    protected bool isConsumable(string sku) {
        // True only if the sku is listed exactly in consumableSkus.
        return System.Array.IndexOf(consumableSkus, sku) > -1;
    }

    public void StartSetup(string[] skus, string[] consumableSkus) {
        // Calls are ignored only after fireShopReady has run. A second call while setup is still
        // pending replaces the ids and starts setup again.
        if (!this.settedUp) {
            this.skus = skus;
            this.consumableSkus = consumableSkus;
            doStartSetup();
        }
    }

    protected abstract void doStartSetup();

    public virtual void RestoreBuys() { }
    public virtual bool CanManuallyRestoreBuys() { return false; }

    protected void fireProductConsumed(string sku) {
        // Each event is raised only when it has subscribers, since raising an empty event would
        // throw.
        if (this.productConsumed != null) {
            this.productConsumed(sku);
        }
    }

    protected void firePurchaseFailed(string sku) {
        if (this.purchaseFailed != null) {
            this.purchaseFailed(sku);
        }
    }

    protected void fireShopReady(Product[] items) {
        this.settedUp = true;
        this._loadedProducts = items;
        if (this.shopReady != null) {
            this.shopReady(items);
        }
    }
    protected void fireShopNotAvailable() {
        // Nothing in this class sets availability back to true after Awake.
        this.shopAvailable = false;
        if (this.shopAvailablEvent != null) {
            this.shopAvailablEvent(shopAvailable);
        }
    }

    protected void fireProductPurchased(string sku) {
        if (this.productPurchased != null) {
            this.productPurchased(sku);
        }
    }

    protected void fireProductRevoked(string sku) {
        if (this.productRevoked != null) {
            this.productRevoked(sku);
        }
    }

    protected void fireRestoreFailed(string s) {
        if (this.restoreFailed != null) {
            this.restoreFailed(s);
        }
    }
}

/*
 * Simulates a store in the editor. Setup reports every configured sku as a product with a fixed
 * price after two seconds, and each purchase succeeds after five seconds. Payments are always
 * allowed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EditorShop : AbstractShop {

    private static bool CANMAKEPAYMENTS = true;

    protected override void doStartSetup() {
        StartCoroutine(testFireReady());
    }

    IEnumerator testFireReady() {
        yield return new WaitForSeconds(2);

        Product[] items = new Product[this.skus.Length];
        int i = 0;
        foreach (string sku in this.skus) {
            // Each product is built from the sku, passed twice, and a fixed price string.
            items[i] = new Product(sku, sku, "1.59€");

            i++;
        }
        fireShopReady(items);
    }

    public override bool CanMakePayments() {
        return CANMAKEPAYMENTS;
    }

    public override void PurchaseProduct(string sku) {
        Debug.Log("EditorShop PurchaseProduct");
        // Adding the lock makes Waiting true while the purchase is pending.
        addWaitingLock();
        StartCoroutine(waitAndFirePurchase(sku));
    }

    IEnumerator waitAndFirePurchase(string sku) {
        yield return new WaitForSeconds(5);
        fireProductPurchased(sku);
    }

    IEnumerator watiAndRemoveWaitingLock(int seconds) {
        yield return new WaitForSeconds(seconds);
        removeWaitingLock();
    }
}

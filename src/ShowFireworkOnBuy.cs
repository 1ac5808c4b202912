/*
 * Each time the shop backend reports an unlocked ride, spawns five firework prefab instances half
 * a second apart at random positions. It unsubscribes from the backend when destroyed.
 */
using UnityEngine;
using System.Collections;

public class ShowFireworkOnBuy : MonoBehaviour {

    public Transform fireWorkPrefab;

    void Start () {
        FRSShopBackend.Instance.rideUnlocked += HandlerideUnlocked;
    }

    void HandlerideUnlocked (string obj)
    {
        // The five coroutines run in parallel, so delays of 0 to 2 seconds give one firework every
        // half second.
        StartCoroutine(delayedFirework(0));
        StartCoroutine(delayedFirework(0.5f));
        StartCoroutine(delayedFirework(1));
        StartCoroutine(delayedFirework(1.5f));
        StartCoroutine(delayedFirework(2));
    }

    IEnumerator delayedFirework(float seconds) {
        yield return new WaitForSeconds(seconds);
        Transform t = Instantiate(fireWorkPrefab) as Transform;
        // Random world position within x -7..7, y -5..5 and z -5..5.
        t.position = new Vector3(Random.Range(-7f,7f),Random.Range(-5f,5f),Random.Range(-5f,5f));
    }

    void OnDestroy()
    {
        var frs = FRSShopBackend.Instance;
        if (frs != null)
        {
            frs.rideUnlocked -= HandlerideUnlocked;
        }
    }
}

/*
 * Drives a VerticalGondelShot without UI, randomly switching lift on or off every 0 to 2 whole
 * seconds.
 */
using UnityEngine;
public class OuterSpaceRideDemo : MonoBehaviour
{
    public VerticalGondelShot vgs;
    private float targetTime;

    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        if(Time.time > targetTime)
        {
            vgs.lift = Random.Range(0, 2) == 0;
            // Random.Range with ints excludes the upper bound, so the wait is 0, 1 or 2 seconds; 0
            // re-rolls next frame.
            targetTime = Time.time + Random.Range(0, 3);
        }
    }
}

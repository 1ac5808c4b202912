/*
 * Pins this object's local position to targetValue every frame, so any other change to it is
 * overwritten the next time Update runs.
 */
using UnityEngine;

public class ResetLocalPositionConstantly : MonoBehaviour {

    public Vector3 targetValue;

    private Transform myTransform;

    // Use this for initialization

    void Start()
    {
        myTransform = transform;
    }
	
	// Update is called once per frame
    void Update()
    {
        myTransform.localPosition = targetValue;
    }
}

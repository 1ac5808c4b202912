/*
 * Swings the object's local y rotation back and forth as a sine of time, between -maxRotation and
 * +maxRotation degrees, leaving the other axes unchanged.
 */
using UnityEngine;

public class RotateRideABit : MonoBehaviour {

	private Transform myTransform;
	public float maxRotation = 10f;
	
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 euler = myTransform.localEulerAngles;
		
		euler.y = Mathf.Sin(Time.time) * maxRotation;
		
		myTransform.localEulerAngles = euler;
	}
}

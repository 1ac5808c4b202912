/*
 * Bobs the object up and down around its start position, by at most maxYAdding, while the screen
 * is landscape; in portrait it holds the start position.
 */
using UnityEngine;

public class SlideRideUpAndDown : MonoBehaviour {

	public Vector3 initialPos;
	
	private Transform myTransform;
	
	public float maxYAdding = 1f;
	
	void Start () {
		myTransform = transform;
		// Start overwrites the public initialPos with the object's actual local position.
		initialPos = myTransform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Screen.width > Screen.height) {
			Vector3 pos = myTransform.localPosition;
		
			pos.y = initialPos.y + Mathf.Sin(Time.time) * maxYAdding;
		
			myTransform.localPosition = pos;
		} else {
			myTransform.localPosition = initialPos;
		}
	}
}

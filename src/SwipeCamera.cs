/*
 * Rotates this transform as the primary button or touch is dragged, but not while any 2D Toolkit
 * UI item is pressed. Only the direction of the drag counts, scaled by speed and screen density,
 * and each axis is clamped between minRotation and maxRotation.
 */
using UnityEngine;

public class SwipeCamera : MonoBehaviour {
	public float speed = 1f;	
	public Vector3 maxRotation;
	public Vector3 minRotation;		
	
	/// <summary>
	/// (-1, -1) marks that no drag is in progress; the first frame of a press only records the
	/// position.
	/// </summary>
	private Vector2 posOnLastUpdate = Vector2.one * -1f;
	
	void Update () {		
		Vector2 p = Input.mousePosition;
		
		tk2dUIManager mgr = tk2dUIManager.Instance;
		bool uiElementsPressed = false;
		
		if (mgr) {
			foreach (tk2dUIItem item in mgr.PressedUIItems) {
				if (item != null) {
					uiElementsPressed = true;
					break;
				}
			}
		}
		 
		
		if (mgr == null || !uiElementsPressed) {
			if (Input.GetMouseButton(0)) {
				if (posOnLastUpdate == Vector2.one * -1f) {
					posOnLastUpdate = p;
					return;
				}
				
				Vector2 mv = posOnLastUpdate - p;
				
				// Normalizing throws away the drag length, so a fast swipe and a slow one turn the
				// camera at the same rate.
				mv.Normalize();
				
				Vector3 rot = this.transform.localEulerAngles;
			
				float myspeed = speed;
				// Scales against 160 dpi taken from the raw screen density, so on a 320 dpi screen
				// the rotation is halved.
				myspeed *= 160f/ScreenManager.instance.getDPI(false);
				
				// A vertical drag pitches the view around x; a horizontal drag yaws it around y in
				// the opposite direction.
				rot.x += mv.y * myspeed * Time.deltaTime;
				rot.y -= mv.x * myspeed * Time.deltaTime;
							
				rot.x = MathfX.ClampAngle(rot.x, minRotation.x, maxRotation.x);
				rot.y = MathfX.ClampAngle(rot.y, minRotation.y, maxRotation.y);
				
				this.transform.localEulerAngles = rot;
				
				posOnLastUpdate = p;
				
				return;
				
			}
		}
		
		// Releasing the button or pressing a UI item resets the marker, so the next drag does not
		// jump from an old position.
		posOnLastUpdate = Vector2.one * -1f;
	}
}

/*
 * Sets the camera's orthographic size so that the visible width stays at width world units for any
 * screen aspect. It recomputes on every resolution change and unsubscribes when destroyed.
 */
using UnityEngine;

public class Camera3DScaling : MonoBehaviour 
{
	public float width = 14.0f;
	
	void Start() {
		ScreenManager.instance.ResolutionChanged += HandleScreenManagerinstanceResolutionChanged;
		HandleScreenManagerinstanceResolutionChanged(ScreenManager.instance.getResolution());
	}

	void OnDestroy(){
		ScreenManager current = ScreenManager.instance;
		if(current != null) {
			current.ResolutionChanged -= HandleScreenManagerinstanceResolutionChanged;
		}
	}

	public void changedWidth(){
		// The Resolution argument is ignored, so an empty one just triggers a recompute after
		// width is edited.
		HandleScreenManagerinstanceResolutionChanged(new Resolution());
	}

	void HandleScreenManagerinstanceResolutionChanged (Resolution obj){
		if(camera != null) {
			// At 16:9 with width 14, size = 14 / (2 · 1.778) ≈ 3.94. The view is then 7.875 high
			// and 14 wide.
			camera.orthographicSize = width / (2f * ((float)Screen.width / (float)Screen.height));
		}
	}
}

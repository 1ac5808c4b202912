/*
 * Applies the configured viewport rectangle to the first entry of Camera.allCameras whenever that
 * camera differs from the one last set.
 */
using UnityEngine;

public class CameraViewport : MonoBehaviour {

	public float viewPortX;
	public float viewPortY;
	public float viewPortW = 1f;
	public float viewPortH = 1f;

	private Camera lastCamera;

	// Update is called once per frame
	void Update () {
		Camera cc = Camera.allCameras[0];
		if(lastCamera == null || lastCamera != cc){
			lastCamera = cc;
			lastCamera.rect = new Rect(viewPortX , viewPortY , viewPortW , viewPortH);
		}
	}

	public void forceUpdate(){
		// Clearing the cached camera makes the next Update apply the rectangle again.
		this.lastCamera = null;
	}
}

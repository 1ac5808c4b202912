/*
 * Keeps one camera active at a time. When the device is in LandscapeLeft and a landscape camera
 * exists for the current index, that camera is used instead. Update watches orientation and
 * reactivates the current index when it changes. Every activation raises OnCameraChange with the
 * chosen camera, so listeners can rebind to it.
 */
using UnityEngine;
using System;

public class CameraChange : MonoBehaviour {

	public event Action<Camera> OnCameraChange;
	
	public Camera[] cameras;
	public Camera[] landscapeCameras;
	public int currentCam;
	public Camera activeCamera;
	private ScreenOrientation lastOrient;
	
	void Awake(){
		if (cameras.Length > 0) {
			activateCurrCam ();
		}
	}
	
	void Update(){
		if (DeviceDistinctor.currentOrientation() != lastOrient && cameras.Length > 0) {
			lastOrient = DeviceDistinctor.currentOrientation();
			activateCurrCam();
		}
	}

	private Camera camForIndex(int i){
		// Falls back to the cameras array when the landscape array is shorter than i or its slot
		// at i is null.
		if(DeviceDistinctor.currentOrientation() == ScreenOrientation.LandscapeLeft && landscapeCameras.Length > i && landscapeCameras[i] != null){
			return landscapeCameras[i];
		} else {
			return cameras[i];
		}
	}

	private void activateCam(Camera cam){
		// Every camera in both arrays is switched off first, so only the chosen one stays active.
		foreachCamera (delegate(Camera c) {
			c.gameObject.SetActive (false);
		});
		cam.gameObject.SetActive (true);
		activeCamera = cam;
		if (OnCameraChange != null) {
			OnCameraChange (cam);
		}
	}
	
	public void activateCam(int index){
		// Indices at or beyond cameras.Length are ignored, and currentCam changes only after a
		// successful activation.
		if(cameras.Length > index){
			activateCam(camForIndex(index));
			currentCam = index;
		}
	}
	
	public void activateCurrCam(){
		activateCam (camForIndex (currentCam));
	}
	
	public void nextCam(){
		// Wraps from the last index back to 0; for example, with 3 cameras, index 2 becomes 0.
		currentCam++;
		if(cameras.Length == currentCam)
			currentCam = 0;
		activateCurrCam ();
	}
	
	public void foreachCamera(Action<Camera> action){
		foreach (Camera c in cameras) {
			action.Invoke(c);
		}
		
		foreach (Camera c in landscapeCameras) {
			// Null slots are allowed in landscapeCameras and are skipped here.
			if(c != null){
				action.Invoke(c);
			}
		}
	}
	
	public Camera getCamera(){
		return activeCamera;
	}
}

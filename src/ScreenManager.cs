using System;
using UnityEngine;

/// <summary>
/// Keeps a single persistent instance that watches the screen size and orientation every frame. A
/// change in pixel size raises ResolutionChanged. A change in orientation sets a full-screen
/// resolution whose long side follows the new orientation. The size captured at start is the base
/// for SetResolution and for density scaling in getDPI.
/// </summary>
public class ScreenManager : MonoBehaviour {
	private Resolution initalResolution;
	private Resolution currentResolution;
	
	private static ScreenManager _instance = null;
	
	public event Action<Resolution> ResolutionChanged;
	public event Action<ScreenOrientation> DeviceOrientationChanged;
	
	public static ScreenManager instance {
		get {
			// Looks up an existing instance first, and creates a persistent one only if none
			// exists in the scene.
			if (!_instance) {
				_instance = FindObjectOfType(typeof(ScreenManager)) as ScreenManager;
				
				if (!_instance) {
					GameObject go = new GameObject("ScreenManager");
					_instance = go.AddComponent<ScreenManager>();
					DontDestroyOnLoad(go);
				}
			}
			
			return _instance;
		}
	}
	
	public ScreenOrientation currentScreenOrientation {
		get;
		private set;
	}
	
	void Awake() {
		// A duplicate schedules its own destruction; the rest of Awake still runs on it before it
		// is removed.
		if (instance != this) {
			Destroy(this.gameObject);
		}
		
		// Starts from the display resolution for its other fields, then uses the window's pixel
		// size, so width and height match Screen.width and Screen.height.
		currentResolution = Screen.currentResolution;
		currentResolution.width = Screen.width;
		currentResolution.height = Screen.height;
		initalResolution = currentResolution;
		
		currentScreenOrientation = Screen.orientation;
	}
	
	void Update() {
		checkResolution();
		checkScreenOrientation();
	}
	
	private void checkScreenOrientation() {
		if (currentScreenOrientation != Screen.orientation) {
			currentScreenOrientation = Screen.orientation;
			adjustResolutionToOrientation(Screen.width, Screen.height);
		}
	}
	
	private void adjustResolutionToOrientation(int width, int height) {
		int longSide = Mathf.Max(width, height);
		int shortSide = Mathf.Min(width, height);
		
		if (currentScreenOrientation == ScreenOrientation.Portrait || 
				currentScreenOrientation == ScreenOrientation.PortraitUpsideDown) {
			// The long and short sides are swapped to suit the orientation; a 1024x768 size in
			// Portrait becomes 768x1024.
			Screen.SetResolution(shortSide, longSide, true);
		} else {
			Screen.SetResolution(longSide, shortSide, true);
		}
	}
	
	private void checkResolution() {
		if (currentResolution.width != Screen.width || currentResolution.height != Screen.height) {
			currentResolution.width = Screen.width;
			currentResolution.height = Screen.height;
			// Listeners receive a copy of the stored struct with the new width and height.
			fireResolutionChanged(currentResolution);
		}
	}
	
	private void fireResolutionChanged(Resolution r) {
		if (ResolutionChanged != null) {
			ResolutionChanged(r);
		}
	}
	
	public void SetResolution(float percentageOfInitialX, float percentageOfInitialY) {
		// Both factors multiply the size captured at start; 0.5 and 0.5 of 2048x1536 request
		// 1024x768, which is then turned to match the current orientation.
		int width = (int) (percentageOfInitialX * initalResolution.width);
		int height = (int) (percentageOfInitialY * initalResolution.height);
		
		if (width != Screen.width || height != Screen.height) {
			adjustResolutionToOrientation(width, height);
		}
	}
	
	public Resolution getResolution() {
		return currentResolution;
	}
	
	public float getDPI(bool scaled = true) {
		float dpi = Screen.dpi;
		
		// Platforms that report 0 for the density are treated as 160 dpi.
		if (dpi == 0) {
			dpi = 160f;
		}
		
		if (scaled) {
			// Scales by the square root of the area ratio to the starting size, so halving both
			// width and height halves the dpi.
			dpi *= Mathf.Sqrt((float) Screen.width / (float) initalResolution.width * 
					((float) Screen.height / (float) initalResolution.height));
		}
		
		return dpi;
	}
}

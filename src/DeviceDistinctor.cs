/*
 * Classifies the device by model name and screen shape.
 */
using UnityEngine;

public class DeviceDistinctor : MonoBehaviour {
	/// <summary>
	/// Force an ipad if the platform is ipad and the device is an emulator.
	/// One can simply not distinct an ipad and an iphone this way, because
	/// both have the same OpenGL ios version. 
	/// </summary>
	
	public static bool isIpad () {
		
		// The model name decides first. For other models, a screen wider than 640 pixels counts as
		// a tablet.
		if (SystemInfo.deviceModel.StartsWith("iPad")) {
			return true;
		} else if  (SystemInfo.deviceModel.StartsWith("iPhone")) {
			return false;
		} else if (Screen.width <= 640) {	
			return false;
		} else {
			return true;
		}
	}
	
	public static ScreenOrientation currentOrientation() {
		// Based only on aspect ratio; a square screen is reported as Portrait.
		if (Screen.width > Screen.height) {
			return ScreenOrientation.Landscape;
		} else {
			return ScreenOrientation.Portrait;
		}
	}
}

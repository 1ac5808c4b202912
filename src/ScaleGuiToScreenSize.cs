/*
 * Rescales the object so that GUI designed for a reference screen of designedForWidth by
 * designedForHeight at designedForDPI keeps a proportionate size on the current device. The scale
 * is recomputed whenever ScreenManager reports a resolution or orientation change. Every
 * computation starts from the scale captured in Awake, so repeated changes never compound, and the
 * z scale keeps its original value.
 */
using UnityEngine;

public class ScaleGuiToScreenSize : MonoBehaviour {

	public bool onlyDpiScaling = false;
	
	public float actualWidthByDesign;
	
	public bool atLeastFillScreen = false;
	
	public float designedForWidth = 320;
	public float designedForHeight = 480;
	
	public float designedForDPI = 163;
	
	Vector3 initialScale;
	
	void Awake()
	{
		initialScale = transform.localScale;
		transform.localScale = calcScale(initialScale);
		
		ScreenManager.instance.ResolutionChanged += HandleScreenObserverinstanceResolutionChanged;
		// The handler is also called once right away with the current resolution; because it
		// starts from initialScale, this yields the same result as the line above.
		HandleScreenObserverinstanceResolutionChanged(ScreenManager.instance.getResolution());
		ScreenManager.instance.DeviceOrientationChanged += HandleScreenObserverinstanceDeviceOrientationChanged;
	}
	
	void OnDestroy()
	{
		ScreenManager screenManager = ScreenManager.instance;
		// ScreenManager may already be gone during teardown, so the handlers are only removed
		// while it exists.
		if(screenManager!=null)
		{
			screenManager.ResolutionChanged -= HandleScreenObserverinstanceResolutionChanged;
			screenManager.DeviceOrientationChanged -= HandleScreenObserverinstanceDeviceOrientationChanged;
		}
	}

	void HandleScreenObserverinstanceDeviceOrientationChanged (ScreenOrientation obj)
	{
		transform.localScale = calcScale(initialScale);
	}

	void HandleScreenObserverinstanceResolutionChanged (Resolution obj)
	{
		transform.localScale = calcScale(initialScale);
	}

	public Vector3 calcScale(Vector3 localScale)
	{
		return calcScale(localScale,designedForWidth,designedForHeight,designedForDPI,onlyDpiScaling,atLeastFillScreen,actualWidthByDesign,transform.lossyScale.x);
	}
	
	public static Vector3 calcScale(Vector3 actualScale,float designedForWidth,float designedForHeight,float designedForDPI,bool onlyDpiScaling,bool atLeastFillScreen=false,float actualWidthByDesign=0,float lossyScaleX=0)
	{
		float zScale = actualScale.z;
		
		Vector3 vec = actualScale;
		
		if(!onlyDpiScaling)
		{
			float count = 1;
			// The result is the geometric mean of the DPI ratio and the width and height ratios.
			// For example, 326/163 gives 2, 640/320 gives 2 and 1136/480 gives about 2.37; their
			// product is about 9.47, and its cube root is about 2.11.
			float newScaleFactor = getDPI()/designedForDPI;

			// A design dimension of zero drops that ratio from both the product and the root
			// count.
			if(designedForWidth!=0)
			{
				newScaleFactor *= (float)Screen.width/designedForWidth;
				count ++;
			}

			if(designedForHeight!=0)
			{
				newScaleFactor *= (float)Screen.height/designedForHeight;
				count ++;
			}
			
			vec *= Mathf.Pow(newScaleFactor,1/count);
		}else{
			vec *=  getDPI()/designedForDPI;
		}
		
		
		
		if(atLeastFillScreen)
		{
			// Raises each axis to at least the scale that spans the screen width, Screen.width /
			// actualWidthByDesign times the original scale.
			vec = Vector3.Max(vec,actualScale*(Screen.width/actualWidthByDesign));
		}
		
		vec.z = zScale;
		
		return vec;
	}

	private static float getDPI()
	{
		return ScreenManager.instance.getDPI(true);
	}
}

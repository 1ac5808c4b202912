/*
 * Keeps a tk2dUIScrollableArea sized to the screen. At start and on each resolution change it
 * resets the scroll position to 0, sets the visible length to the screen height divided by the
 * horizontal world scale minus 85, and sets the content length to verticalLayout's approximate
 * height plus 5 percent. For example, a height of 768 at scale 1 gives 683.
 */
using UnityEngine;

public class SetVisibleAreaOfScrolling : MonoBehaviour {

	private tk2dUIScrollableArea myScrollArea;
	public VerticalLayout verticalLayout;

	// Use this for initialization
	void Start () {
		myScrollArea=GetComponent<tk2dUIScrollableArea>();
		setContenLength();
		ScreenManager.instance.ResolutionChanged+=HandleScreenManagerinstanceResolutionChanged;
		HandleScreenManagerinstanceResolutionChanged(ScreenManager.instance.getResolution());
	}

	void OnDestroy(){
		ScreenManager manager=ScreenManager.instance;
		if(manager!=null) manager.ResolutionChanged-=HandleScreenManagerinstanceResolutionChanged;
	}

	void setContenLength(){
		// this slightly overshoots
		if(verticalLayout!=null) myScrollArea.ContentLength=verticalLayout.approxHeight*1.05f;
	}

	void HandleScreenManagerinstanceResolutionChanged (Resolution obj)
	{
		myScrollArea.Value=0;
		myScrollArea.VisibleAreaLength=Screen.height/transform.lossyScale.x-85;
		setContenLength();
	}
}

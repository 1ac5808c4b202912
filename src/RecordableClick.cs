/*
 * Records down, release and click events of a tk2dUIItem into the recording attributes, and
 * replays them by driving the item directly. On replay it checks click, down and release in that
 * order and calls Release, Press with a synthetic touch at the item's position, or Exit.
 */
using UnityEngine;

public class RecordableClick : RecordableUIElement {
	
	public tk2dUIItem myUIItem;

	// Use this for initialization
	void Start () {
		myUIItem=GetComponent<tk2dUIItem>();
		registerEvents();
	}
	
	void registerEvents(){
		myUIItem.OnDown+=HandleMyUIItemOnDown;
		myUIItem.OnRelease+=HandleMyUIItemOnRelease;
		myUIItem.OnClick+=HandleMyUIItemOnClick;
	}

	void HandleMyUIItemOnClick ()
	{
		recordAttribute("click",true,true,0,true);
	}
	
	void HandleMyUIItemOnDown ()
	{
		recordAttribute("down",true,true,0,true);
	}
	
	void HandleMyUIItemOnRelease ()
	{
		// Unlike down and click, release is stored without clearing, so a preceding down entry is
		// committed together with it.
		recordAttribute("release",true,false,0,true);
	}

	protected override void doPlayAttributes ()
	{
		object click=getAttribute("click");
		if(click!=null){
			myUIItem.Release();
		}
		object down=getAttribute("down");
		if(down!=null){
			myUIItem.Press(new tk2dUITouch(TouchPhase.Began,0,myUIItem.transform.position,Vector2.zero,0f));
		}
		object release=getAttribute("release");
		if(release!=null){
			myUIItem.Exit();
		}
	}
}

/*
 * Shows a toggle button's on-state object while the button is held down and its off-state object
 * once it is released, using the button's uiItem down and up events. The component removes itself
 * if no toggle button is assigned or found on the same object. With debug set, it logs whether the
 * off-state object is active every frame.
 */
using UnityEngine;

public class ShowTogglingStateToggleButton : MonoBehaviour {

	public tk2dUIToggleButton toggleButton;
	public bool debug;

	// Use this for initialization
	void Start () {
		if(toggleButton==null){
			toggleButton=GetComponent<tk2dUIToggleButton>();
			if(toggleButton==null){
				Destroy(this);
				return;
			}
		}
		registerEvents();
	}
	
	void registerEvents(){
		toggleButton.uiItem.OnDown += HandleToggleButtonOnDown;
		toggleButton.uiItem.OnUp += HandleToggleButtonOnUp;
	}
	
	void HandleToggleButtonOnDown ()
	{
		setState(true);
	}
	
	void HandleToggleButtonOnUp ()
	{
		setState(false);
		Debug.Log("Button Released");
	}
	
	void setState(bool on){
		// Both objects are hidden first so that exactly one is active afterwards.
		toggleButton.onStateGO.SetActive(false);
		toggleButton.offStateGO.SetActive(false);
		if(on){
			toggleButton.onStateGO.SetActive(true);
		}
		else {
			toggleButton.offStateGO.SetActive(true);
		}
		if(debug){
			Debug.Log("HIER: "+toggleButton.offStateGO.activeSelf);
		}
	}

	// Update is called once per frame
	void Update () {
		if(debug){
			Debug.Log(toggleButton.offStateGO.activeSelf);
		}
	}
}

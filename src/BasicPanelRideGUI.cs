/*
 * Drives the expanded ride control panel: it wires tk2d buttons, toggles and a slider to
 * BasicRideController calls and swaps visibility with the compact panel. Start finds the ride
 * controller and the CameraChange object, registers all handlers, then closes the panel so the
 * compact GUI is what shows first. open copies the controller's current state into the controls
 * without firing their events, then narrows the active camera's viewport to the area left of the
 * panel and widens its field of view. close undoes both changes for every camera. The light
 * colour, strobe and two fade buttons act as one exclusive group, and the camera buttons act as
 * another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class BasicPanelRideGUI : MonoBehaviour {

	private BasicRideController rideController;
	public GameObject panelUI;
	public BasicCompactRideGUI compactGUI;
	public tk2dUIItem closeButton;
	public tk2dUIToggleButton tabToggleButton;
	public GameObject settingsTab;
	public GameObject panelTab;
	public tk2dSprite panelBackground;

	public tk2dUIToggleButtonX fogButton;
	public tk2dUIItem hornButton;
	public tk2dUIScrollbar dayNightSlider;
	public tk2dUIToggleButtonX[] ordererCameraButtons;
	public tk2dUIToggleButtonX[] ordererLightColorButtons;
	public tk2dUIToggleButtonX strobeLightButton;
	public tk2dUIToggleButtonX fadeButton1;
	public tk2dUIToggleButtonX fadeButton2;

	private CameraChange camChange;
	private bool initialized=false;
	/// <summary>
	/// Field of view each camera had before the panel first adjusted it, so repeated camera changes
	/// scale from that first value instead of compounding; set back to null by resetFieldOfViews.
	/// </summary>
	private Dictionary<Camera,float> startFieldOfViews;

	// Use this for initialization
	void Start () {
		if(!initialized){
			createBackButtonController();
			rideController=BasicRideController.findCurrentInstance();
			camChange=FindObjectOfType(typeof(CameraChange)) as CameraChange;
			registerEvents();
			initialized=true;
			// Runs last because close needs camChange, to unsubscribe and to iterate its cameras.
			close();
		}
	}

	/// <summary>
	/// The controller lives on its own new GameObject and gets references to this panel and to the
	/// scene's SettingsGUI, which is null if none is found because of the as cast.
	/// </summary>
	void createBackButtonController(){
		GameObject obj=new GameObject("Back Button Controller (instanciated in BasicPanelRideGUI");
		BackButtonController controller=obj.AddComponent<BackButtonController>();
		controller.panelGUI=this;
		controller.settingsGUI=FindObjectOfType(typeof(SettingsGUI)) as SettingsGUI;
	}

	void registerEvents(){
		closeButton.OnClick+=HandleCloseButtonOnClick;
		tabToggleButton.OnToggle+=HandleTabToggleButtonOnToggle;
		hornButton.OnDownUIItem+=HandleHornButtonOnDownUIItem;
		hornButton.OnReleaseUIItem+=HandleHornButtonOnReleaseUIItem;
		dayNightSlider.OnScroll+=HandleDayNightSliderOnScroll;
		fogButton.OnToggle+=HandleFogButtonOnToggle;
		strobeLightButton.OnToggle+=HandleStrobeLightButtonOnToggle;
		fadeButton1.OnToggle+=HandleFadeButton1OnToggle;
		fadeButton2.OnToggle+=HandleFadeButton2OnToggle;

		registerCameraEvents();
		registerLightColorEvents();
	}

	void registerCameraEvents(){
		for(int i=0;i<ordererCameraButtons.Length;i++){
			// Each delegate captures its own copy of the index; capturing the shared loop variable
			// i would give every button the value Length once the loop ends.
			int index=i;
			// Every camera button is cleared and the pressed one re-marked, so the group acts as
			// radio buttons even when a press toggled the already selected button off.
			ordererCameraButtons[i].OnToggle+=delegate(tk2dUIToggleButtonX obj) {
				disableAllCameraButtons();
				obj.setIsOnWithoutEvents(true);
				rideController.activateCamera(index);
			};
		}
	}

	void registerLightColorEvents(){
		for(int i=0;i<ordererLightColorButtons.Length;i++){
			int index=i;
			ordererLightColorButtons[i].OnToggle+=delegate(tk2dUIToggleButtonX obj) {
				// Colour buttons join the exclusive light group, and each one passes its array
				// position as the colour index.
				activateLightButton(obj,delegate {
					rideController.chooseLightColor(index);
				});};
		}
	}

	void HandleFadeButton2OnToggle (tk2dUIToggleButtonX obj)
	{
		activateLightButton(obj,delegate {
			rideController.activateFading(false);
		});
	}

	void HandleFadeButton1OnToggle (tk2dUIToggleButtonX obj)
	{
		activateLightButton(obj,delegate {
			rideController.activateFading(true);
		});		
	}

	void HandleStrobeLightButtonOnToggle (tk2dUIToggleButtonX obj)
	{
		// The strobe uses the same exclusive light group as the colour and fade buttons.
		activateLightButton(obj,rideController.activateStrobe);
	}

	void HandleDayNightSliderOnScroll (tk2dUIScrollbar obj)
	{
		rideController.setDayNight(obj.Value);
	}

	void HandleFogButtonOnToggle (tk2dUIToggleButtonX obj)
	{
		rideController.setFogActivity(obj.IsOn);
	}
	
	void HandleHornButtonOnReleaseUIItem (tk2dUIItem obj)
	{
		rideController.deactivateHorn();
		// The toggle only mirrors the hold: it stays on while the horn is pressed and goes off on
		// release.
		tk2dUIToggleButton toggle=obj.GetComponent<tk2dUIToggleButton>();
		toggle.IsOn=false;
	}
	
	void HandleHornButtonOnDownUIItem (tk2dUIItem obj)
	{
		rideController.activateHorn ();
		tk2dUIToggleButton toggle=obj.GetComponent<tk2dUIToggleButton>();
		toggle.IsOn=true;
	}
	
	void HandleTabToggleButtonOnToggle (tk2dUIToggleButton obj)
	{
		// panel ( 0 ) or settings ( 1 )
		panelTab.SetActive(false);
		settingsTab.SetActive(false);
		// IsOn true shows the panel tab and false shows the settings tab, which matches selectTab
		// where id 0 sets IsOn to true.
		if(obj.IsOn){
			panelTab.SetActive(true);
			settingsTab.SetActive(false);
		}
		else {
			panelTab.SetActive(false);
			settingsTab.SetActive(true);
		}
	}
	void HandleCloseButtonOnClick ()
	{
		close();
	}
	void disableAllLightButtons(){
		foreach(tk2dUIToggleButtonX button in ordererLightColorButtons){
			button.setIsOnWithoutEvents(false);
		}
		strobeLightButton.setIsOnWithoutEvents(false);
		fadeButton1.setIsOnWithoutEvents(false);
		fadeButton2.setIsOnWithoutEvents(false);
	}
	/// <summary>
	/// Keeps at most one light button on. Turning a button on clears the group, re-marks only that
	/// button and runs its action. Turning it off clears the group and disables the lights on the
	/// controller.
	/// </summary>
	void activateLightButton(tk2dUIToggleButtonX obj, Action action){
		// IsOn is read first because disableAllLightButtons resets it.
		bool isOn=obj.IsOn;
		disableAllLightButtons();
		if(isOn){
			obj.setIsOnWithoutEvents(isOn);
			action();
		}
		else{
			rideController.disableLights();
		}
	}
	void disableAllCameraButtons(){
		foreach(tk2dUIToggleButtonX button in ordererCameraButtons){
			button.setIsOnWithoutEvents(false);
		}
	}

	/// <summary>
	/// Syncs the controls from the controller with setIsOnWithoutEvents, so nothing is sent back to
	/// the ride. Exactly one light button ends up on: strobe takes priority over fade, fade over
	/// colour, and a hard fade maps to fadeButton1 while a soft fade maps to fadeButton2. camIndex
	/// and getLightColor are used directly as array indices.
	/// </summary>
	void overtakeRideStatus(){
		fogButton.setIsOnWithoutEvents(rideController.fogActivated());
		dayNightSlider.Value=rideController.getDayNight();
		disableAllCameraButtons();
		ordererCameraButtons[rideController.camIndex()].setIsOnWithoutEvents(true);
		disableAllLightButtons();
		if(rideController.strobeActivated()){
			strobeLightButton.setIsOnWithoutEvents(true);
		}
		else if(rideController.fadeModeOn()){
			bool hard=rideController.isFadingHard();
			if(hard){
				fadeButton1.setIsOnWithoutEvents(true);
			}
			else{
				fadeButton2.setIsOnWithoutEvents(true);
			}
		}
		else{
			ordererLightColorButtons[rideController.getLightColor()].setIsOnWithoutEvents(true);
		}
		// Runs after the base state is applied, so subclasses can override or extend it.
		customOvertakeRideStatus();
	}

	protected virtual void customOvertakeRideStatus(){}

	public void open(){
		// show detailled panel overview
		gameObject.SetActive(true);
		// disabled compact panel
		compactGUI.gameObject.SetActive(false);
		// set controls to representat status
		overtakeRideStatus();
		// listen to reposition after changing camera
		camChange.OnCameraChange+=HandleCamChangeOnCameraChange;
		// relayout
		HandleCamChangeOnCameraChange(camChange.getCamera());
	}

	IEnumerator waitAndHandleCamChange(){
		yield return new WaitForSeconds(1.0f);
		HandleCamChangeOnCameraChange(camChange.getCamera());
	}

	public void close(){
		// hide detailled panel overview
		gameObject.SetActive(false);
		// enabled compact panel
		compactGUI.gameObject.SetActive(true);
		// stop listening to reposition after changing camera
		camChange.OnCameraChange-=HandleCamChangeOnCameraChange;
		// Original fields of view are restored and the cache is cleared first, then every camera
		// gets the full-screen viewport back.
		resetFieldOfViews();
		camChange.foreachCamera(delegate(Camera c) {
			c.rect=new Rect(0,0,1,1);	
		});
	}

	// allows selecting a tab externally
	public void selectTab(int id){
		if(id==0){
			tabToggleButton.IsOn=true;
		}
		else {
			tabToggleButton.IsOn=false;
		}
		// Called directly so the tab objects match the button whether or not the IsOn assignment
		// raised OnToggle.
		HandleTabToggleButtonOnToggle(tabToggleButton);
	}
	
	void HandleCamChangeOnCameraChange (Camera obj)
	{
		// Created lazily, and again after each close sets it to null.
		if(startFieldOfViews==null){
			startFieldOfViews=new Dictionary<Camera, float>();
		}
		// move camera to the left so the ride will be visible even with panel open
		float width=Screen.width-panelBackground.GetComponent<MeshRenderer>().bounds.size.x+10;
		obj.rect=new Rect(0,0,width/Screen.width,1);
		// patch fieldOfView to remain closer to original camera screen
		float startFieldOfViewForCam;
		// A camera's field of view is stored only the first time it is seen, so later calls never
		// scale an already widened value.
		if(startFieldOfViews.ContainsKey(obj)){
			startFieldOfViewForCam=startFieldOfViews[obj];
		}
		else{
			startFieldOfViewForCam=obj.fieldOfView;
			startFieldOfViews.Add(obj,obj.fieldOfView);
		}
		// scaled by 0.75 to stay a bit more zoomed in
		obj.fieldOfView=(Screen.width/width)*0.75f*startFieldOfViewForCam;
	}

	void resetFieldOfViews(){
		if(startFieldOfViews!=null){
			foreach(KeyValuePair<Camera,float> kvp in startFieldOfViews){
				kvp.Key.fieldOfView=kvp.Value;
			}
			startFieldOfViews=null;
		}
	}

	void OnDisable(){
		// Hides the linked panelUI whenever this component is disabled, but only if one is
		// assigned; OnEnable shows it again without that check.
		if(panelUI){
			panelUI.SetActive(false);
		}
	}

	void OnEnable(){
		panelUI.SetActive(true);
	}
}

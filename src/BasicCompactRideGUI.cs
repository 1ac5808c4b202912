using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Small on-screen ride control bar that passes button and slider input to the ride controller
/// found at Start, and opens the full panel GUI on the settings or panel tab. Light slider states
/// are matched by name to colour indices, off, strobe and two fading modes. Enabling this component
/// shows compactUI and runs a status hook that subclasses can fill in; disabling it hides
/// compactUI.
/// </summary>
public class BasicCompactRideGUI : MonoBehaviour {
	public BasicPanelRideGUI panelRideGUI;
	private BasicRideController rideController;
	
	public GameObject compactUI;	
	
	// mandatory controls
	public tk2dUIItem settingsButton;		
	public tk2dUIItem panelGuiButton;
	public SteppedSnappingSlider cameraSlider;
	public SteppedSnappingSlider lightSlider;
	public tk2dUIItem hornButton;
	public tk2dUIItem fogButton;
	public SnappingSlider dayNightSlider;
	
	void Start () {
		// Events are registered only once here, and all of the mandatory controls must be assigned
		// because each is dereferenced without a check.
		rideController = BasicRideController.findCurrentInstance();
		registerEvents();		
	}	
	
	private void registerEvents() {
		settingsButton.OnClick += HandleSettingsButtonOnClick;
		panelGuiButton.OnClick += HandlePanelGuiButtonOnClick;
		cameraSlider.OnStateChanged += HandleCameraSliderOnStateChanged;
		lightSlider.OnStateChanged += HandleLightSliderOnStateChanged;
		hornButton.OnDown += HandleHornButtonOnDown;
		hornButton.OnUp += HandleHornButtonOnUp;
		fogButton.OnClick += HandleFogButtonOnClick;
		dayNightSlider.OnValueChanged += HandleDayNightSliderOnValueChanged;
	}
	
	void HandleSettingsButtonOnClick () 
	{
		// The settings button opens the panel on tab 1; the panel button below opens it on tab 0.
		panelRideGUI.open();
		panelRideGUI.selectTab(1);
	}
	
	void HandlePanelGuiButtonOnClick () 
	{
		panelRideGUI.open();
		panelRideGUI.selectTab(0);
	}
	
	void HandleDayNightSliderOnValueChanged (SnappingSlider obj) 
	{
		rideController.setDayNight(obj.Value);
	}
			
	/// <summary>
	/// The horn sounds from press to release, using the separate down and up events.
	/// </summary>
	void HandleHornButtonOnDown () 
	{
		rideController.activateHorn();
	}
	
	void HandleHornButtonOnUp () {
		
		rideController.deactivateHorn();
	}
	
	void HandleFogButtonOnClick () 
	{
			rideController.toggleFog();
	}
	
	void HandleCameraSliderOnStateChanged (SteppedSnappingSlider obj) 
	{
		// The slider's step index is passed straight through as the camera number.
		rideController.activateCamera(obj.CurrentStateIndex);
	}
	
	void HandleLightSliderOnStateChanged (SteppedSnappingSlider obj)
	{
		// Unknown state names fall through with no effect. The hard flag is true for fading1 and
		// false for fading2.
		switch(obj.CurrentState) {
			case "light_off":
				rideController.disableLights();
				break;
			case "white_light":
				rideController.chooseLightColor(0);
				break;
			case "red_light":
				rideController.chooseLightColor(1);
				break;
			case "green_light":
				rideController.chooseLightColor(2);
				break;
			case "blue_light":
				rideController.chooseLightColor(3);
				break;
			case "yellow_light":
				rideController.chooseLightColor(4);
				break;
			case "strobe_light":
				rideController.activateStrobe();
				break;
			case "fading1_light":
				rideController.activateFading(true);
				break;
			case "fading2_light":
				rideController.activateFading(false);
				break;		
		}
	}

	void overtakeRideStatus () {
		customOvertakeRideStatus();
	}
	
	/// <summary>
	/// Hook for subclasses to copy the ride's current state into the controls. On the first
	/// activation OnEnable runs before Start, so rideController is still unset when this first
	/// runs.
	/// </summary>
	protected virtual void customOvertakeRideStatus () {
		
	}
			
	void OnEnable() {
		overtakeRideStatus();
		compactUI.SetActive(true);
	}		
	
	IEnumerator setActiveDelayed () {
		yield return 0;
			
		overtakeRideStatus();
		compactUI.SetActive(true);
	}
	
	void OnDisable () {
		// The check covers compactUI being destroyed already, for example while the scene is torn
		// down.
		if (compactUI) {
			compactUI.SetActive(false);
		}
	}
}

/*
 * Controls the clock ride from a compact panel. Each frame, the main and gondola motor sliders are
 * sent to the TheClockRideController unless a park is in progress, and two bars show the motors'
 * speed factors. The park button starts controller parking and stops slider output, so the sliders
 * cannot override it. The first slider move afterwards ends parking and first reloads the slider
 * values from the controller. The restraint and lowering toggles forward requests and then show
 * the state the controller reached.
 */
using UnityEngine;

public class TheClockCompactGUI : BasicCompactRideGUI {

	private TheClockRideController clockController;
	
	public SnappingSlider hauptMotorSlider;
	public SnappingSlider gondelMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX loweringToggle;
	public SteppedSnappingSlider lauflichtSlider;
	
	public tk2dUIItem parkButton;
	
	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine2status;
	
	private bool isParking = false;

	void Awake(){
		clockController = FindObjectOfType(typeof(TheClockRideController)) as TheClockRideController;
		
		initializeToggles();
		registerEvents();
	}
	
	void Update(){
		if (!isParking){
			clockController.setHauptMotorSpeedFactor(hauptMotorSlider.Value);
			// The gondola factor is mapped through a -1 to 1 range, the same range
			// overtakeSliderValues uses to read it back, so this motor can run both ways.
			clockController.setGondelMotorSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1f,1f,gondelMotorSlider.Value));
		}
		engine1status.Value = clockController.getHauptMotorSpeedFactor(true);
		engine2status.Value = clockController.getGondelMotorSpeedFactor(false);
	}
	
	
	private void initializeToggles(){
		restraintToggle.IsOn = false;
		loweringToggle.IsOn = false;
	}
	
	private void registerEvents(){
		restraintToggle.OnToggle+=HandleRestraintToggleOnToggle;
		loweringToggle.OnToggle+=HandleLoweringToggleOnToggle;
		lauflichtSlider.OnStateChanged+= HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem+= HandleParkButtonOnClickUIItem;
		
		
		gondelMotorSlider.OnValueChanged+=HandleSliderOnScrollStopsParking;
		hauptMotorSlider.OnValueChanged+=HandleSliderOnScrollStopsParking;
	}
	
	void HandleLoweringToggleOnToggle (tk2dUIToggleButtonX obj){
		clockController.setLowering(obj.IsOn);
		obj.setIsOnWithoutEvents(clockController.isLoweringGoingDownOrDown());
	}
	
	void HandleParkButtonOnClickUIItem (tk2dUIItem obj){
		clockController.park();
		// Set after park() so that the next Update stops sending slider values that would undo
		// parking.
		isParking = true;
	}
	
	void HandleSliderOnScrollStopsParking (SnappingSlider obj){
		// Slider values are reloaded from the controller only when a move ends parking, so the
		// sliders continue from the motors' current speeds. The moved slider is passed as
		// exceptFrom.
		if (isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
	}
	
	void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj){
		clockController.setRestraints(obj.IsOn);
		// Detaching the handler stops the IsOn correction from calling setRestraints a second
		// time.
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		obj.IsOn = clockController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}
	
	void HandleRunningLightsSliderOnStateChanged (SteppedSnappingSlider obj){
		// Group 0 is the stage and group 1 the gondola. Any other state string does nothing.
		switch(obj.CurrentState){
		case "running_lights_all":
			clockController.togglePauseOfAllLauflichter();
			break;
		case "running_lights_stage":
			clockController.togglePauseOfLauflichterOfGroup(0);
			break;
		case "running_lights_gondel":
			clockController.togglePauseOfLauflichterOfGroup(1);
			break;
		}
	}
	
	protected override void customOvertakeRideStatus (){
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(clockController.restraintsAreClosingOrClosed());
		loweringToggle.setIsOnWithoutEvents(clockController.isLoweringGoingDownOrDown());
	}
	
	private void overtakeSliderValues(object exceptFrom = null){
		// The main motor maps over 0 to 1 and the gondola motor over -1 to 1, matching the
		// conversion in Update.
		FRSGUIHelper.overtakeSliderValue(hauptMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(0f,1f,clockController.getHauptMotorSpeedFactor(false)), exceptFrom);
		FRSGUIHelper.overtakeSliderValue(gondelMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1f,1f,clockController.getGondelMotorSpeedFactor(false)), exceptFrom);
	}
}

/*
 * Compact control panel for the TScan ride that pushes slider positions to the ride controller
 * every frame and mirrors both engines' speed factors onto progress bars. Pressing park sets
 * isParking, which suspends the slider push so park mode isn't overridden. The next slider change
 * copies the controller's target speeds back into the sliders and clears the flag. Toggle handlers
 * pass the request on, then reset the toggle to the state the controller actually reached.
 */
using UnityEngine;

public class TScanCompactGUI : BasicCompactRideGUI {

	public TScanRideController tscanController;
	public SnappingSlider hauptMotorSlider;
	public SnappingSlider dreherMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX mainHubToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem parkButton;

	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine2status;

	private bool isParking = false;
	
	
	void Awake () {
		tscanController = FindObjectOfType(typeof(TScanRideController)) as TScanRideController;

		initializeToggles ();
		registerEvents ();
	}

	void Update () {
		if (!this.isParking) {
			// The slider value is mapped into the -1..1 speed factor range; the controller drops
			// it while movement isn't allowed.
			tscanController.setHauptMotorSpeedFactor(FRSGUIHelper.CalcFactorValueToApply( -1, 1, hauptMotorSlider.Value) );
			tscanController.setDreherMotorSpeedFactor(FRSGUIHelper.CalcFactorValueToApply( -1, 1, dreherMotorSlider.Value) );
		}
		
		engine1status.Value = tscanController.hauptMotorController.getSpeedFactor();
		engine2status.Value = tscanController.dreherMotorController.getSpeedFactor();
	}
	
	void initializeToggles() {
		restraintToggle.IsOn = false;
		mainHubToggle.IsOn = false;
	}
	
	void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		mainHubToggle.OnToggle += HandleMainHubToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		hauptMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		
	}

	void HandleParkButtonOnClickUIItem(tk2dUIItem obj) {
		tscanController.park();
		this.isParking = true;
	}

	void HandleSliderOnScrollStopsParking(SnappingSlider obj) {
		if (this.isParking) {
			// Only the first change after parking resyncs the sliders; later changes just keep
			// isParking false.
			this.overtakeSliderValues(obj);
		}
		this.isParking = false;
	}

	void HandleMainHubToggleOnToggle(tk2dUIToggleButtonX obj) {
		tscanController.setHub(obj.IsOn);

		// The handler is detached while IsOn is corrected, so the correction isn't handled as a
		// new user toggle. The toggle then reads on only if the hub is going up.
		obj.OnToggle -= HandleMainHubToggleOnToggle;
		obj.IsOn = tscanController.isHubGoingUp();
		obj.OnToggle += HandleMainHubToggleOnToggle;
	}

	void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj) {
		tscanController.setRestraints(obj.IsOn);

		obj.OnToggle -= HandleRestraintToggleOnToggle;
		obj.IsOn = tscanController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}

	void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj) {
		// Each state string toggles pausing of one running-light group, indices 0 to 4, or of all
		// groups; unknown states are ignored.
		switch (obj.CurrentState) {
			case "running_lights_all":
				tscanController.togglePauseOfAllLauflichter();
				break;
			case "running_lights_mast":
				tscanController.togglePauseOfLauflichterOfGroup(0);
				break;
			case "running_lights_arm":
				tscanController.togglePauseOfLauflichterOfGroup(1);
				break;
			case "running_lights_turner":
				tscanController.togglePauseOfLauflichterOfGroup(2);
				break;
			case "running_lights_gondels":
				tscanController.togglePauseOfLauflichterOfGroup(3);
				break;
			case "running_lights_back":
				tscanController.togglePauseOfLauflichterOfGroup(4);
				break;
			default: break;
		}
	}
	
	protected override void customOvertakeRideStatus() {
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(tscanController.restraintsAreClosingOrClosed());
		// The hub counts as on when it is safely up or still going up.
		mainHubToggle.setIsOnWithoutEvents(tscanController.isHubSafeUp() || tscanController.isHubGoingUp());
	}
	
	private void overtakeSliderValues(object exceptFrom=null) {
		FRSGUIHelper.overtakeSliderValue(hauptMotorSlider, FRSGUIHelper.calcScrollbarValueToApply( -1, 1, tscanController.getHauptMotorSpeedFactor()), exceptFrom);
		FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, FRSGUIHelper.calcScrollbarValueToApply( -1, 1, tscanController.getDreherMotorSpeedFactor()), exceptFrom);
	}
}

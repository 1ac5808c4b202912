/*
 * Compact control panel for the TopSpin ride. A slider sets the speed every frame, hold buttons
 * run the fountains and a temporary stop, toggles handle the restraints and gondola brake, and a
 * stepped slider pauses light groups. Park sets isParking to stop the per-frame speed push; the
 * next slider change copies the controller's target speed back into the slider and clears the
 * flag. A progress bar mirrors the current, not the target, speed factor.
 */
using UnityEngine;

public class TopSpinCompactGUI : BasicCompactRideGUI {

	private TopSpinRideController tspinController;
	public SnappingSlider hauptMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem fontainButton;
	public tk2dUIItem tempStopButton;
	public tk2dUIToggleButtonX gondelBrakeToggle;
	public tk2dUIItem parkButton;

	public AdjustableUIProgressBar engine1status;

	private bool isParking = false;
	
	
	void Awake () {
		tspinController = FindObjectOfType(typeof(TopSpinRideController)) as TopSpinRideController;
		
		initializeToggles ();
		registerEvents ();
	}
	
	void Update () {
		if (!this.isParking) {
			this.tspinController.setSpeed(FRSGUIHelper.CalcFactorValueToApply( -1, 1, hauptMotorSlider.Value) );
		}
		
		engine1status.Value = tspinController.getSpeedFactor(false);
	}
	
	void initializeToggles() {
		restraintToggle.IsOn = false;
		gondelBrakeToggle.IsOn = true;
	}
	
	void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		gondelBrakeToggle.OnToggle += HandleGondelBrakeToggleOnToggle;
		// Down and release are wired separately, so the stop and the fountains last only while the
		// button is held.
		tempStopButton.OnDownUIItem += HandleTempStopButtonOnDownUIItem;
		tempStopButton.OnReleaseUIItem += HandleTempStopButtonOnReleaseUIItem;
		fontainButton.OnDownUIItem += HandleFontainButtonOnDownUIItem;
		fontainButton.OnReleaseUIItem += HandleFontainButtonOnReleaseUIItem;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		hauptMotorSlider.OnValueChanged += HandleHauptMotorSliderOnValueChanged;
	}

	void HandleParkButtonOnClickUIItem(tk2dUIItem obj) {
		this.tspinController.park();
		this.isParking = true;
	}

	void HandleHauptMotorSliderOnValueChanged(SnappingSlider obj) {
		if (this.isParking) {
			// Only the first change after parking resyncs the slider from the controller's target
			// speed; later changes just keep isParking false.
			this.overtakeSliderValues();
		}

		this.isParking = false;
	}

	void HandleFontainButtonOnReleaseUIItem(tk2dUIItem obj) {
		this.tspinController.deactivateWaterFountains();
	}

	void HandleFontainButtonOnDownUIItem(tk2dUIItem obj) {
		this.tspinController.activateWaterFountains();
	}

	void HandleTempStopButtonOnReleaseUIItem(tk2dUIItem obj) {
		this.tspinController.deactivateTemporaryStop();
	}

	void HandleTempStopButtonOnDownUIItem(tk2dUIItem obj) {
		this.tspinController.activateTemporaryStop();
	}

	void HandleGondelBrakeToggleOnToggle(tk2dUIToggleButtonX obj) {
		if (obj.IsOn) {
			tspinController.activateBreak();
		} else {
			tspinController.deactivateBreak();
		}
		// The toggle is reset to the controller's brake state without events, so a refused request
		// shows the old state.
		obj.setIsOnWithoutEvents(tspinController.isGondelBreakActivated());
	}
	
	void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj) {
		
		tspinController.setRestraints(obj.IsOn);
		
		// Unsubscribing around the IsOn write keeps the correction from re-entering this handler
		// and calling setRestraints again.
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		obj.IsOn = tspinController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}
	
	void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj) {
		// Only two light groups are handled here, gondel 0 and back 1; other states are ignored.
		switch (obj.CurrentState) {
			case "running_lights_all":
				tspinController.togglePauseOfAllLauflichter();
				break;
			case "running_lights_gondel":
				tspinController.togglePauseOfLauflichterOfGroup(0);
				break;
			case "running_lights_back":
				tspinController.togglePauseOfLauflichterOfGroup(1);
				break;
			default: break;
		}
	}
	
	protected override void customOvertakeRideStatus() {
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(tspinController.restraintsAreClosingOrClosed());
		gondelBrakeToggle.setIsOnWithoutEvents(tspinController.isGondelBreakActivated());
	}
	
	private void overtakeSliderValues() {
		FRSGUIHelper.overtakeSliderValue(hauptMotorSlider, FRSGUIHelper.calcScrollbarValueToApply( -1, 1, tspinController.getSpeedFactor(true)), null);
	}
}

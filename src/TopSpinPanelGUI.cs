/*
 * Full control panel for the TopSpin ride. It adds loop counters to the compact panel's controls:
 * speed scrollbar, park, restraints, gondola brake, temporary stop, fountains and two light-group
 * toggles. Update maps the scrollbar into the -1..1 speed range unless isParking is set. Park
 * recentres the scrollbar first, and the first scroll after that copies the controller's target
 * speed back and clears the flag. customOvertakeRideStatus pulls the full ride state, light groups
 * included, into the widgets without firing their handlers.
 */
using UnityEngine;

public class TopSpinPanelGUI : BasicPanelRideGUI {

	private TopSpinRideController tspinController;
	private TopSpinStatus tspinStatus;
	public tk2dUIScrollbar hauptMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIItem fontainButton;
	public tk2dUIItem tempStopButton;
	public tk2dUIToggleButtonX gondelBrakeToggle;
	public tk2dUIItem parkButton;

	public tk2dTextMesh loopingSession;
	public tk2dTextMesh loopingsOverall;
	public tk2dTextMesh loopingsAverage;

	public tk2dUIToggleButtonX gondolaLLToggle;
	public tk2dUIToggleButtonX backLLToggle;

	private bool isParking = false;
	
	void Awake () {
		tspinController = FindObjectOfType(typeof(TopSpinRideController)) as TopSpinRideController;
		// A TopSpinStatus is dereferenced in registerEvents, so one has to be in the scene; its
		// loop counts feed the three text meshes.
		tspinStatus = FindObjectOfType(typeof(TopSpinStatus)) as TopSpinStatus;
		
		initalize ();
		registerEvents ();
	}
	
	private void initalize() {
		hauptMotorSlider.Value = 0.5f;
	}

	void registerEvents() {
		tspinStatus.OnLoopsIncreased += HandleTspinLoopsIncreased;
		// Called once directly after subscribing, so the counters show the current totals before
		// any loop event fires.
		this.HandleTspinLoopsIncreased();
		hauptMotorSlider.OnScroll += HandleHauptMotorSliderOnScroll;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;

		gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
		backLLToggle.OnToggle += HandleBackLLToggleOnToggle1;
		gondelBrakeToggle.OnToggle += HandleGondelBrakeToggleOnToggle;
		tempStopButton.OnDownUIItem += HandleTempStopButtonOnDownUIItem;
		tempStopButton.OnReleaseUIItem += HandleTempStopButtonOnReleaseUIItem;
		fontainButton.OnDownUIItem += HandleFontainButtonOnDownUIItem;
		fontainButton.OnReleaseUIItem += HandleFontainButtonOnReleaseUIItem;
	}
	
	void Update () {
		if (!this.isParking) {
			tspinController.setSpeed(FRSGUIHelper.CalcFactorValueToApply( -1, 1, hauptMotorSlider.Value) );
		}
	}

	void HandleTspinLoopsIncreased() {
		// Each line is a localized label plus a value, and Commit follows each text change so the
		// mesh is rebuilt.
		this.loopingSession.text = Localization.Instance.s("this_session", "This session") + ": " + tspinStatus.loops;
		this.loopingSession.Commit();
		this.loopingsOverall.text = Localization.Instance.s("overall", "Overall") + ": " + tspinStatus.allLoops;
		this.loopingsOverall.Commit();
		this.loopingsAverage.text = Localization.Instance.s("average", "Average") + ": " + tspinStatus.avgLoops;
		this.loopingsAverage.Commit();
	}

	void HandleParkButtonOnClickUIItem(tk2dUIItem obj) {
		// Recentring before isParking is set means any scroll event from the reset clears the old
		// flag rather than the new one.
		this.initalize ();
		this.tspinController.park();
		this.isParking = true;
	}

	void HandleHauptMotorSliderOnScroll(tk2dUIScrollbar obj) {
		if (this.isParking) {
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
		// Shows the brake state the controller reached, without re-firing this handler.
		obj.setIsOnWithoutEvents(tspinController.isGondelBreakActivated());
	}

	void HandleBackLLToggleOnToggle1(tk2dUIToggleButtonX obj) {
		tspinController.togglePauseOfLauflichterOfGroup (1);
	}

	void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj) {
		tspinController.togglePauseOfLauflichterOfGroup (0);
	}
	
	void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj) {
		
		tspinController.setRestraints(obj.IsOn);
		obj.setIsOnWithoutEvents(tspinController.restraintsAreClosingOrClosed());

	}
	
	protected override void customOvertakeRideStatus() {
		overtakeSliderValues();
		gondelBrakeToggle.setIsOnWithoutEvents(tspinController.isGondelBreakActivated());
		restraintToggle.setIsOnWithoutEvents(tspinController.restraintsAreClosingOrClosed());
		// The light toggles read whether each group is on: group 0 is the gondola, group 1 the
		// back.
		gondolaLLToggle.setIsOnWithoutEvents(tspinController.isLaufLichterGroupOn(0));
		backLLToggle.setIsOnWithoutEvents(tspinController.isLaufLichterGroupOn(1));
	}
	
	private void overtakeSliderValues() {
		// The handler is detached while Value is written, so the programmed move isn't taken as a
		// manual scroll that would clear isParking.
		hauptMotorSlider.OnScroll -= HandleHauptMotorSliderOnScroll;
		hauptMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply( -1, 1, tspinController.getSpeedFactor(true));
		hauptMotorSlider.OnScroll += HandleHauptMotorSliderOnScroll;
	}
}

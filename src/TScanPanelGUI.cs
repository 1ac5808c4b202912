/*
 * Full control panel for the TScan ride: two scrollbars drive the haupt and dreher motors, toggles
 * handle restraints, hub and five running-light groups, and a button parks the ride. The
 * scrollbars sit at 0.5 at start and after park. Update maps them into the -1..1 factor range
 * unless isParking is set. The first scroll after parking copies the controller's target speeds
 * into the other scrollbar and clears isParking.
 */
using UnityEngine;

public class TScanPanelGUI : BasicPanelRideGUI {

	private TScanRideController tscanController;
	public tk2dUIScrollbar hauptMotorSlider;
	public tk2dUIScrollbar dreherMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX mainHubToggle;
	public tk2dUIToggleButtonX mastLLToggle;
	public tk2dUIToggleButtonX armLLToggle;
	public tk2dUIToggleButtonX turnerLLToggle;
	public tk2dUIToggleButtonX gondolaLLToggle;
	public tk2dUIToggleButtonX backLLToggle;
	public tk2dUIItem parkButton;

	private bool isParking = false;

	
	void Awake () {
		tscanController = FindObjectOfType(typeof(TScanRideController)) as TScanRideController;
		
		initalize ();
		registerEvents ();
	}

	private void initalize() {
		dreherMotorSlider.Value = 0.5f;
		hauptMotorSlider.Value = 0.5f;
	}
	
	void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		mainHubToggle.OnToggle += HandleMainHubToggleOnToggle;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		
		
		mastLLToggle.OnToggle += HandleMastLLToggleOnToggle;
		armLLToggle.OnToggle += HandleArmLLToggleOnToggle;
		turnerLLToggle.OnToggle += HandleTurnerLLToggleOnToggle;
		gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
		backLLToggle.OnToggle += HandleBackLLToggleOnToggle;
	}

	void Update () {
		if (!this.isParking) {
			tscanController.setHauptMotorSpeedFactor(FRSGUIHelper.CalcFactorValueToApply( -1, 1, hauptMotorSlider.Value) );
			tscanController.setDreherMotorSpeedFactor(FRSGUIHelper.CalcFactorValueToApply( -1, 1, dreherMotorSlider.Value) );
		}
		
	}

	void HandleSliderOnScrollStopsParking(tk2dUIScrollbar obj) {
		if (this.isParking) {
			// Passing the scrolled slider keeps the user's new position; only the other slider is
			// resynced from the controller.
			this.overtakeSliderValues(obj);
		}
		this.isParking = false;
	}

	void HandleParkButtonOnClickUIItem(tk2dUIItem obj) {
		// Recentring happens before isParking is set, so any OnScroll the reset raises can't clear
		// the flag.
		this.initalize();
		tscanController.park();
		this.isParking = true;
	}

	void HandleBackLLToggleOnToggle(tk2dUIToggleButtonX obj) {
		// Group indices are mast 0, arm 1, turner 2, gondola 3 and back 4, matching the compact
		// GUI's slider states.
		tscanController.togglePauseOfLauflichterOfGroup (4);
	}

	void HandleTurnerLLToggleOnToggle(tk2dUIToggleButtonX obj) {
		tscanController.togglePauseOfLauflichterOfGroup (2);
	}

	void HandleArmLLToggleOnToggle(tk2dUIToggleButtonX obj) {
		tscanController.togglePauseOfLauflichterOfGroup (1);
	}

	void HandleMastLLToggleOnToggle(tk2dUIToggleButtonX obj) {
		tscanController.togglePauseOfLauflichterOfGroup (0);
	}

	void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj) {
		tscanController.togglePauseOfLauflichterOfGroup (3);
	}

	void HandleMainHubToggleOnToggle(tk2dUIToggleButtonX obj) {
		tscanController.setHub(obj.IsOn);
		// setIsOnWithoutEvents snaps the toggle to what the controller reached without re-entering
		// this handler; the hub toggle reads on only while the hub is going up.
		obj.setIsOnWithoutEvents(tscanController.isHubGoingUp());
	}
	
	void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj) {
		tscanController.setRestraints(obj.IsOn);
		obj.setIsOnWithoutEvents(tscanController.restraintsAreClosingOrClosed());
	}
	
	protected override void customOvertakeRideStatus() {
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(tscanController.restraintsAreClosingOrClosed());
		mainHubToggle.setIsOnWithoutEvents(tscanController.isHubSafeUp() || tscanController.isHubGoingUp());
	}
	
	private void overtakeSliderValues(object exceptFrom=null) { //possibility to not overrdie sider from which this scroll gets invoked
		//need to deactivate events, otherwise the programmed moves are also going to be interpreted as manual changes
		if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider))) {
			dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			// The target factor in -1..1 is mapped back to a scrollbar position with the same
			// bounds Update uses.
			dreherMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply( -1, 1, tscanController.getDreherMotorSpeedFactor());
			dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
		if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(hauptMotorSlider))) {
			hauptMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			hauptMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply( -1, 1, tscanController.getHauptMotorSpeedFactor());
			hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
		
	}
}

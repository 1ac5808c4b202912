/*
 * Connects the ride's panel widgets to the VortexRideController found in Awake, which every
 * handler then uses. Each frame, the three sliders are mapped from the range -1 to 1 into speed
 * factors and sent to the controller, except while a park is in progress. The restraint, hub and
 * running-light toggles forward their state, and then the restraint and hub toggles are set back
 * to whatever the controller actually accepted. Pressing park centres the sliders and starts
 * parking. The first slider touch after that ends parking and loads the controller's current
 * speeds into the other sliders.
 */
using UnityEngine;

public class VortexPanelGUI : BasicPanelRideGUI {

	private VortexRideController vortexController;
	public tk2dUIScrollbar dreherMotorSlider;
	public tk2dUIScrollbar gondelMotorSlider;
	public tk2dUIScrollbar auslegerMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX mainHubToggle;
	public tk2dUIItem parkButton;

	public tk2dUIToggleButtonX armLLToggle;
	public tk2dUIToggleButtonX backLLToggle;
	public tk2dUIToggleButtonX turnerLLToggle;


	/// <summary>
	/// While true, Update stops writing slider values, so slider positions cannot overwrite speeds
	/// during parking.
	/// </summary>
	private bool isParking = false;

	// Use this for initialization
	void Awake () {
		vortexController = FindObjectOfType(typeof(VortexRideController)) as VortexRideController;
		initalize ();
		registerEvents();
	}

	private void initalize(){
		// Puts each slider at the middle of its range; this is called again when park is pressed.
		dreherMotorSlider.Value = 0.5f;
		gondelMotorSlider.Value = 0.5f;
		auslegerMotorSlider.Value = 0.5f;
	}

	private void registerEvents(){
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		mainHubToggle.OnToggle += HandleMainHubToggleOnToggle;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;

		dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		auslegerMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;


		armLLToggle.OnToggle += HandleArmLLToggleOnToggle;
		turnerLLToggle.OnToggle += HandleTurnerLLToggleOnToggle;
		backLLToggle.OnToggle += HandleBackLLToggleOnToggle;
	}

	// Update is called once per frame
	void Update () {
		if (!this.isParking) {
			// Speeds are pushed every frame; the controller drops them when movementAllowed() is
			// false.
			vortexController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1f , 1f , dreherMotorSlider.Value));
			vortexController.setSpeedFactorOfGondel(FRSGUIHelper.CalcFactorValueToApply(-1f , 1f , gondelMotorSlider.Value));
			vortexController.setSpeedFactorOfAusleger(FRSGUIHelper.CalcFactorValueToApply(-1f , 1f , auslegerMotorSlider.Value));
		}
	}

	void HandleMainHubToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		vortexController.setHub(obj.IsOn);
		// The controller may refuse the request, for example when the restraints are not closed,
		// so the toggle is resynced without raising OnToggle again.
		obj.setIsOnWithoutEvents( this.vortexController.hubIsUpOrGoingUp() );
	}

	void HandleSliderOnScrollStopsParking (tk2dUIScrollbar obj)
	{
		// Only the first scroll after parking copies controller speeds into the other sliders; the
		// slider being moved keeps the user's value.
		if(isParking){
			overtakeSliderValues (obj);
		}
		// Clearing the flag lets Update resume sending slider values from the next frame.
		isParking = false;
	}
	
	void HandleParkButtonOnClickUIItem (tk2dUIItem obj)
	{
		initalize ();
		vortexController.park ();
		this.isParking = true;
	}

	void HandleBackLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		// Group 0 is used by turnerLLToggle, group 1 by armLLToggle and group 2 by backLLToggle,
		// matching customOvertakeRideStatus.
		vortexController.togglePauseOfLauflichterOfGroup (2);
	}
	
	void HandleTurnerLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		vortexController.togglePauseOfLauflichterOfGroup (0);
	}
	
	void HandleArmLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		vortexController.togglePauseOfLauflichterOfGroup (1);
	}

	void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
			vortexController.setRestraints (obj.IsOn);
			// The controller only toggles restraints while the ride is parked, so the toggle is
			// reset to the real state without firing its event.
			obj.setIsOnWithoutEvents( this.vortexController.restraintsAreClosingOrClosed () );
	}

	/// <summary>
	/// Refreshes the sliders and every toggle from the controller without firing their handlers, so
	/// no commands are sent back.
	/// </summary>
	protected override void customOvertakeRideStatus(){
		overtakeSliderValues ();
		restraintToggle.setIsOnWithoutEvents( this.vortexController.restraintsAreClosingOrClosed() );
		mainHubToggle.setIsOnWithoutEvents( this.vortexController.hubIsUpOrGoingUp() );

		turnerLLToggle.setIsOnWithoutEvents( this.vortexController.isLaufLichterGroupOn(0) );
		armLLToggle.setIsOnWithoutEvents( this.vortexController.isLaufLichterGroupOn(1) );
		backLLToggle.setIsOnWithoutEvents( this.vortexController.isLaufLichterGroupOn(2) );
	}

	/// <summary>
	/// exceptFrom names the slider the user is moving, which is left untouched. Each slider's
	/// handler is detached while its value is set, so a value change made in code does not count as
	/// a user scroll.
	/// </summary>
	private void overtakeSliderValues(MonoBehaviour exceptFrom = null){
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider)) ){
			dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			// getDreherSpeedFactor defaults to the target factor, while the gondel and ausleger
			// getters default to the current factor.
			dreherMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1f , 1f , vortexController.getDreherSpeedFactor() );
			dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(gondelMotorSlider)) ){
			gondelMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			gondelMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1f , 1f , vortexController.getSpeedFactorOfGondel() );
			gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(auslegerMotorSlider)) ){
			auslegerMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			auslegerMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1f , 1f , vortexController.getSpeedFactorOfAuslegers() );;
			auslegerMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
	}

}

/*
 * Connects the clock ride's panel controls to its ride controller. Each frame, unless parking is
 * in progress, both motor sliders are written to the controller. The toggles and the park button
 * forward single actions. After each toggle, the button is reset to the state the controller
 * actually reached, so a refused action snaps it back without firing the event again.
 */
using System;
using UnityEngine;

public class TheClockPanelGUI : BasicPanelRideGUI {

	private TheClockRideController clockController;

	//outgoings
	public tk2dUIScrollbar hauptMotorSlider;
	public tk2dUIScrollbar gondelMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX loweringToggle;
	public tk2dUIToggleButtonX stageLLToggle;
	public tk2dUIToggleButtonX gondolaLLToggle;
	public tk2dUIItem parkButton;
	
	//Helper
	bool isParking = false;

	//initialize
	private void Awake(){
		clockController = FindObjectOfType(typeof(TheClockRideController)) as TheClockRideController;
		initalize();
		registerEvents();
		
	}
	private void initalize(){
		gondelMotorSlider.Value = 0.5f;
		hauptMotorSlider.Value = 0;
	}
	private void registerEvents(){
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		loweringToggle.OnToggle += HandleLoweringToggleOnToggle;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		
		gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		
		stageLLToggle.OnToggle += HandleStageLLToggleOnToggle;
		gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
		
	}
	
	//update

	void Update () {
		if(!isParking){
			clockController.setHauptMotorSpeedFactor(hauptMotorSlider.Value);
			// The gondola motor runs both ways, so its 0..1 slider value is converted into a
			// factor in the range -1..1 before it is applied.
			clockController.setGondelMotorSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1,1,gondelMotorSlider.Value));
		}
	
	}

	private void HandleLoweringToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		clockController.setLowering(obj.IsOn);
		// setLowering may refuse the change, so the toggle shows what the platform is really
		// doing. It is set without events so this handler is not re-entered.
		obj.setIsOnWithoutEvents(clockController.isLoweringGoingDownOrDown());
	}
	
	private void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		clockController.togglePauseOfLauflichterOfGroup(1);
	}
	
	private void HandleStageLLToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		clockController.togglePauseOfLauflichterOfGroup(0);
	}
	
	private void HandleSliderOnScrollStopsParking( tk2dUIScrollbar obj)
	{
		// Only the first scroll after parking resyncs. The slider that was not touched is set from
		// the controller's current value, so it picks up where parking left the motor.
		if(isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
		
	}
	private void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
	{
		// The sliders are reset first and isParking is raised last, so a scroll event raised by
		// this reset cannot end the parking.
		initalize();
		clockController.park();
		isParking = true;
	}
	private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
	{
		clockController.setRestraints(obj.IsOn);
		obj.setIsOnWithoutEvents(clockController.restraintsAreClosingOrClosed());
	}
	
	protected override void customOvertakeRideStatus ()
	{
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(clockController.restraintsAreClosingOrClosed());
		stageLLToggle.setIsOnWithoutEvents(clockController.isLaufLichterGroupOn(0));
		gondolaLLToggle.setIsOnWithoutEvents(	clockController.isLaufLichterGroupOn(1));
		loweringToggle.setIsOnWithoutEvents(clockController.isLoweringGoingDownOrDown());
	}
	
	/// <summary>
	/// Each slider is unhooked from the scroll handler while its Value is set, so the sync is not
	/// taken for operator input. Passing the slider the operator just moved skips it, which keeps
	/// their input.
	/// </summary>
	private void overtakeSliderValues(object exceptFrom = null){
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(gondelMotorSlider))){
			gondelMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			gondelMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply( -1,1, clockController.getGondelMotorSpeedFactor());
			gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(hauptMotorSlider))){
			hauptMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			hauptMotorSlider.Value =clockController.getHauptMotorSpeedFactor();
			hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
	}
	
}

/*
 * Panel version of the Starship controls: two scrollbars for the main and gondola motors, toggles
 * for restraints, lowering and three light groups, and a park button. Unless isParking is set,
 * Update maps both scrollbar values to -1..1 through FRSGUIHelper and applies them. Park resets
 * both sliders to their start positions, parks the ride and sets isParking; the next scroll of
 * either slider clears it. customOvertakeRideStatus loads the slider values and every toggle state
 * back from the controller.
 */
using UnityEngine;

public class StarshipPanelGUI : BasicPanelRideGUI
{
	private StarshipRideController starshipController;
	
	public tk2dUIScrollbar hauptMotorSlider;
	
	public tk2dUIScrollbar gondelMotorSlider;
	
	public tk2dUIToggleButtonX restraintToggle;

	public tk2dUIToggleButtonX loweringToggle;

	public tk2dUIToggleButtonX armLLToggle,backLLToggle,gondolaLLToggle;
	
	public tk2dUIItem parkButton;

	private bool isParking;

	private void Awake()
	{
		starshipController = FindObjectOfType(typeof(StarshipRideController)) as StarshipRideController;
		initalize ();
		registerEvents ();
	}

	private void initalize()
	{
		// The two sliders start at different positions: the gondola motor at the middle and the
		// main motor at the low end.
		gondelMotorSlider.Value = 0.5f;
		hauptMotorSlider.Value = 0.0f;
	}

	private void registerEvents()
	{
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		loweringToggle.OnToggle += HandleLoweringToggleOnToggle;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		armLLToggle.OnToggle += HandleArmLLToggleOnToggle;
		gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
		backLLToggle.OnToggle += HandleBackLLToggleOnToggle;
	}

	private void Update()
	{
		if(!isParking){
			starshipController.setHauptMotorSpeedFactor (FRSGUIHelper.CalcFactorValueToApply (-1.0f, 1.0f, hauptMotorSlider.Value));
		
			starshipController.setGondelMotorSpeedFactor (FRSGUIHelper.CalcFactorValueToApply (-1.0f, 1.0f, gondelMotorSlider.Value));
		}
	}

	private void HandleLoweringToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		starshipController.setLowering(obj.IsOn);
		obj.setIsOnWithoutEvents( starshipController.isLoweringGoingDownOrDown() );
	}

	private void HandleGondolaLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		starshipController.togglePauseOfLauflichterOfGroup(0);
	}

	private void HandleArmLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		starshipController.togglePauseOfLauflichterOfGroup(1);
	}

	private void HandleBackLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		starshipController.togglePauseOfLauflichterOfGroup(2);
	}

	private void HandleSliderOnScrollStopsParking (tk2dUIScrollbar obj)
	{
		// Only the other slider is resynced from the controller. Example: after parking, dragging
		// hauptMotorSlider rewrites gondelMotorSlider to the gondola motor's current factor.
		if(isParking)
			overtakeSliderValues(obj);
		isParking = false;
	}

	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj)
	{
		initalize();
		starshipController.park();
		isParking = true;
	}

	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		starshipController.setRestraints(obj.IsOn);
		// Shows the actual restraint state, since setRestraints may not change it.
		obj.setIsOnWithoutEvents( starshipController.restraintsAreClosingOrClosed() );
	}

	protected override void customOvertakeRideStatus()
	{
		overtakeSliderValues ();

		restraintToggle.setIsOnWithoutEvents (starshipController.restraintsAreClosingOrClosed ());
		// Uses the same indices as the toggle handlers: 1 arm, 0 gondola, 2 back.
		armLLToggle.setIsOnWithoutEvents (starshipController.isLaufLichterGroupOn(1));
		gondolaLLToggle.setIsOnWithoutEvents (starshipController.isLaufLichterGroupOn(0));
		backLLToggle.setIsOnWithoutEvents (starshipController.isLaufLichterGroupOn(2));
		loweringToggle.setIsOnWithoutEvents (starshipController.isLoweringGoingDownOrDown ());
	}

	private void overtakeSliderValues(object exceptFrom = null)
	{
		// Skipped only when exceptFrom is this slider; a null exceptFrom updates both sliders.
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(gondelMotorSlider))){
			// Detaching the handler keeps this write from reaching
			// HandleSliderOnScrollStopsParking and clearing isParking.
			gondelMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			gondelMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1.0f, 1.0f, starshipController.getGondelMotorSpeedFactor(false));
			gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}

		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(hauptMotorSlider))){
			hauptMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			hauptMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1.0f, 1.0f, starshipController.getHauptMotorSpeedFactor(false));
			hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
	}
}

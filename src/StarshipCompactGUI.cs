/*
 * Drives the StarshipRideController from the compact controls: two snapping sliders for the main
 * and gondola motors, toggles for restraints and lowering, a stepped lights selector and a park
 * button. Two progress bars show both motors' current factors. Each frame, unless parking, both
 * slider values are mapped to -1..1 through FRSGUIHelper and applied. Pressing park sets
 * isParking, and the first value change of either slider clears it after resyncing the sliders
 * with the moved one passed as exceptFrom. After each request, each toggle is set back to the
 * state the controller reports.
 */
using UnityEngine;

public class StarshipCompactGUI : BasicCompactRideGUI
{
	private StarshipRideController starshipController;
	
	public SnappingSlider hauptMotorSlider;

	public SnappingSlider gondelMotorSlider;
	
	public tk2dUIToggleButtonX restraintToggle;

	public tk2dUIToggleButtonX loweringToggle;

	public SteppedSnappingSlider lauflichtSlider;

	public tk2dUIItem parkButton;

	public AdjustableUIProgressBar engine1status,engine2status;

	private bool isParking;

	private void Awake()
	{
		starshipController = FindObjectOfType(typeof(StarshipRideController)) as StarshipRideController;
		initializeToggles ();
		registerEvents ();
	}

	private void Update()
	{
		if(!isParking){
			// Not sent while parking, so the per-frame slider values do not override park mode.
			starshipController.setHauptMotorSpeedFactor (FRSGUIHelper.CalcFactorValueToApply (-1.0f, 1.0f, hauptMotorSlider.Value));
		
			starshipController.setGondelMotorSpeedFactor (FRSGUIHelper.CalcFactorValueToApply (-1.0f, 1.0f, gondelMotorSlider.Value));
		}
		
		// Passing false reads the current factors; the same getters feed overtakeSliderValues.
		engine1status.Value = starshipController.getHauptMotorSpeedFactor(false);
		engine2status.Value = starshipController.getGondelMotorSpeedFactor(false);
	}

	private void initializeToggles()
	{
		restraintToggle.IsOn = false;
		loweringToggle.IsOn = false;
	}

	private void registerEvents()
	{
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		loweringToggle.OnToggle += HandleLoweringToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		gondelMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		hauptMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
	}

	private void HandleLoweringToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		starshipController.setLowering(obj.IsOn);
		// The toggle shows the controller's reported lowering state, which may differ from the
		// request.
		obj.setIsOnWithoutEvents( starshipController.isLoweringGoingDownOrDown() );
	}

	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj)
	{
		starshipController.park();
		isParking = true;
	}

	private void HandleSliderOnScrollStopsParking (SnappingSlider obj)
	{
		if(isParking)
			overtakeSliderValues(obj);
		isParking = false;
	}

	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		starshipController.setRestraints(obj.IsOn);
		//avoid event trigger if closing restraints not allowed because of still working
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		// IsOn is written with the handler detached, so this write does not call setRestraints a
		// second time.
		obj.IsOn = starshipController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}

	private void HandleRunningLightsSliderOnStateChanged (SteppedSnappingSlider obj)
	{
		switch(obj.CurrentState){
		case "running_lights_all": starshipController.togglePauseOfAllLauflichter(); break;
		// Uses the same group indices as StarshipPanelGUI's toggles: 0 gondolas, 1 arm, 2 back.
		case "running_lights_gondels": starshipController.togglePauseOfLauflichterOfGroup(0); break;
		case "running_lights_arm": starshipController.togglePauseOfLauflichterOfGroup(1); break;
		case "running_lights_back": starshipController.togglePauseOfLauflichterOfGroup(2); break;
		}
	}

	protected override void customOvertakeRideStatus()
	{
		overtakeSliderValues ();

		restraintToggle.setIsOnWithoutEvents (starshipController.restraintsAreClosingOrClosed ());
		loweringToggle.setIsOnWithoutEvents (starshipController.isLoweringGoingDownOrDown ());
	}

	/// <summary>
	/// Both sliders are restored from the factors read with false, not from a target value as in
	/// the Springer GUIs.
	/// </summary>
	private void overtakeSliderValues(object exceptFrom = null)
	{
		FRSGUIHelper.overtakeSliderValue (hauptMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1.0f, 1.0f, starshipController.getHauptMotorSpeedFactor(false)), exceptFrom);
		FRSGUIHelper.overtakeSliderValue (gondelMotorSlider, FRSGUIHelper.calcScrollbarValueToApply (-1.0f, 1.0f, starshipController.getGondelMotorSpeedFactor (false)), exceptFrom);
	}
}

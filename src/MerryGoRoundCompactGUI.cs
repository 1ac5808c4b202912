/*
 * Compact controls for the merry-go-round: one motor slider, a restraint toggle, a running light
 * selector and a park button, connected to the MerryGoRoundRideController in the scene. The slider
 * is mapped with the range 0 to 1, so this motor runs in one direction only. The park flow and the
 * slider resync work as on the other compact panels.
 */
using UnityEngine;

public class MerryGoRoundCompactGUI : BasicCompactRideGUI {
	public MerryGoRoundRideController merryGoRoundController;
	public SnappingSlider dreherMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem parkButton;
	private bool isParking = false;
	
	public AdjustableUIProgressBar engine1status;
	
	
	private void Awake() {
		merryGoRoundController = FindObjectOfType(typeof(MerryGoRoundRideController)) as MerryGoRoundRideController;
		initializeToggles();
		registerEvents();
	}
	
	private void Update() {
		if (!isParking) {
			// Range 0 to 1: slider position 0 means stop, and the controller applies no speed cap.
			merryGoRoundController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(0, 1, dreherMotorSlider.Value));
		}
		
		// The bar reads the motor directly with target false.
		engine1status.Value = merryGoRoundController.dreherMotorController.getSpeedFactor(false);
	}
	
	private void initializeToggles() {
		restraintToggle.IsOn = false;
	}
	
	private void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
	}

	private void HandleSliderOnScrollStopsParking(SnappingSlider obj)
	{
		// The moved slider is the only slider, so the exception means the resync changes nothing
		// visible; only the clearing of isParking has an effect.
		if(isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
	}

	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj)
	{
		merryGoRoundController.park();
		isParking = true;
	}

	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		merryGoRoundController.setRestraints(obj.IsOn);
		
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		// Detached while correcting so the forced value does not call setRestraints again.
		obj.IsOn = merryGoRoundController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}

	private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj){
		// This ride has a single light group, 0, besides the all-lights state; other state names
		// are ignored.
		switch (obj.CurrentState) {
		case "running_lights_all":
			merryGoRoundController.togglePauseOfAllLauflichter();
		break;
		case "running_lights_turner":
			merryGoRoundController.togglePauseOfLauflichterOfGroup(0);
		break;
		}
	}
	
	protected override void customOvertakeRideStatus ()
	{	
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(merryGoRoundController.restraintsAreClosingOrClosed());
	}
		
	void overtakeSliderValues(MonoBehaviour exceptFrom = null)
	{
		// getDreherSpeedFactor takes no flag here, so the motor's default is used.
		FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(0, 1, merryGoRoundController.getDreherSpeedFactor()), exceptFrom);
	}
}

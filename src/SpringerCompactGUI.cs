/*
 * Drives the SpringerRideController from the compact controls and shows the rotation motor's
 * current factor and the hub factor on two progress bars. The rotation slider is mapped to -1..1
 * through FRSGUIHelper and applied each frame. The hub rises only while its button is held down.
 * The park button sets isParking, and the next value change of the slider clears it again. The
 * lights selector maps its named states to light groups.
 */
using UnityEngine;

public class SpringerCompactGUI : BasicCompactRideGUI {

	public SpringerRideController springerController;

	public SnappingSlider dreherMotorSlider;
	
	public tk2dUIItem hubButton;

	public tk2dUIToggleButtonX restraintToggle;

	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem parkButton;

	private bool isParking;

	public AdjustableUIProgressBar engine1status,engine2status;

	private void Awake()
	{
		springerController = FindObjectOfType(typeof(SpringerRideController)) as SpringerRideController;
		initializeToggles ();
		registerEvents ();
	}

	private void Update()
	{
		if(!isParking){
			// Skipped while parking, because setting a speed factor every frame would override the
			// controller's park mode.
			springerController.setDreherSpeedFactor (FRSGUIHelper.CalcFactorValueToApply (-1.0f, 1.0f, dreherMotorSlider.Value));
		}

		// Passes false, unlike the true used when the slider is restored, so the bar shows the
		// motor's current factor.
		engine1status.Value = springerController.dreherMotorController.getSpeedFactor(false);
		engine2status.Value = springerController.getHubFactor ();
	}

	private void initializeToggles()
	{
		restraintToggle.IsOn = false;
	}

	private void registerEvents()
	{
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		hubButton.OnDownUIItem += HandleHubOnDownUIItem;
		hubButton.OnReleaseUIItem += HandleHubOnReleaseUIItem;
	}

	private void HandleHubOnDownUIItem (tk2dUIItem obj)
	{
		springerController.raiseHub();
	}
	
	private void HandleHubOnReleaseUIItem (tk2dUIItem obj)
	{
		springerController.stopRaiseHub();
	}

	private void HandleSliderOnScrollStopsParking (SnappingSlider obj)
	{
		// The moved slider is passed as exceptFrom to overtakeSliderValues.
		if(isParking)
			overtakeSliderValues(obj);
		isParking = false;
	}

	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj)
	{
		springerController.park();
		isParking = true;
	}

	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		// setRestraints toggles the restraint whenever the ride is parked, whatever value is
		// passed, so the requested state may not be reached.
		springerController.setRestraints(obj.IsOn);
		//avoid event trigger if opening restraints not allowed because hub is not down
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		// The toggle is then made to show the controller's actual restraint state.
		obj.IsOn = springerController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}

	private void HandleRunningLightsSliderOnStateChanged (SteppedSnappingSlider obj)
	{
		// Group indices match those used by SpringerPanelGUI's toggles; any other state is
		// ignored.
		switch(obj.CurrentState){
		case "running_lights_all": springerController.togglePauseOfAllLauflichter(); break;
		case "running_lights_gondel": springerController.togglePauseOfLauflichterOfGroup(0); break;
		case "running_lights_back": springerController.togglePauseOfLauflichterOfGroup(1); break;
		}
	}

	protected override void customOvertakeRideStatus()
	{
		overtakeSliderValues ();

		restraintToggle.setIsOnWithoutEvents (springerController.restraintsAreClosingOrClosed ());
	}

	private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
	{
		FRSGUIHelper.overtakeSliderValue (dreherMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1.0f, 1.0f, springerController.getDreherSpeedFactor()), exceptFrom);
	}
}

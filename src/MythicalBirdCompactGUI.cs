/*
 * Compact controls for the mythical bird ride, connected to the MythicalBirdRideController in the
 * scene. Each frame, unless a park is in progress, the dreher slider is mapped with FRSGUIHelper
 * over the range 0 to 1 and the hub slider is passed on unchanged as the hub factor. The two bars
 * show the dreher's factor and the hub factor. Parking, resync and toggle correction work as on
 * the other compact panels, and the light selector has four states.
 */
using UnityEngine;

public class MythicalBirdCompactGUI : BasicCompactRideGUI {
	public MythicalBirdRideController mythicalBirdController;
	public SnappingSlider dreherMotorSlider;
	public SnappingSlider hubMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem parkButton;
	private bool isParking = false;
	
	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine3status;
	
	
	private void Awake() {
		mythicalBirdController = FindObjectOfType(typeof(MythicalBirdRideController)) as MythicalBirdRideController;
		initializeToggles();
		registerEvents();
	}
	
	private void Update() {
		if (!isParking) {
			mythicalBirdController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(0, 1, dreherMotorSlider.Value));
			// The hub value goes through no mapping or dead zone, so the slider's 0 to 1 position
			// is the factor.
			mythicalBirdController.setHubFactor(hubMotorSlider.Value);
		}
		
		engine1status.Value = mythicalBirdController.dreherMotorController.getSpeedFactor(false);
		// engine3status shows the hub factor; this panel has no second engine bar.
		engine3status.Value = mythicalBirdController.getHubFactor();

	}
	
	private void initializeToggles() {
		restraintToggle.IsOn = false;
	}
	
	private void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		hubMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
	}

	private void HandleSliderOnScrollStopsParking(SnappingSlider obj)
	{
		// The moved slider is left as the user set it; the other one is loaded from the
		// controller.
		if(isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
	}

	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj)
	{
		mythicalBirdController.park();
		isParking = true;
	}

	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		mythicalBirdController.setRestraints(obj.IsOn);
		
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		// Detached during correction so setting IsOn does not call setRestraints again.
		obj.IsOn = mythicalBirdController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}

	private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj){
		// Light groups here: 0 gondels, 1 turner, 2 back.
		switch (obj.CurrentState) {
		case "running_lights_all":
			mythicalBirdController.togglePauseOfAllLauflichter();
		break;
		case "running_lights_gondels":
			mythicalBirdController.togglePauseOfLauflichterOfGroup(0);
		break;
		case "running_lights_turner":
			mythicalBirdController.togglePauseOfLauflichterOfGroup(1);
		break;
		case "running_lights_back":
			mythicalBirdController.togglePauseOfLauflichterOfGroup(2);
		break;
		}
	}
	
	protected override void customOvertakeRideStatus ()
	{	
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(mythicalBirdController.restraintsAreClosingOrClosed());
	}
		
	void overtakeSliderValues(MonoBehaviour exceptFrom = null)
	{
		FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(0, 1, mythicalBirdController.getDreherSpeedFactor()), exceptFrom);
		// The hub slider takes the hub factor directly because Update writes its position to the
		// controller unmapped.
		FRSGUIHelper.overtakeSliderValue(hubMotorSlider, mythicalBirdController.getHubFactor(), exceptFrom);
		
	}
}

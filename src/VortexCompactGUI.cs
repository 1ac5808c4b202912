/*
 * Connects a compact tk2d panel to the VortexRideController found in the scene and refreshes three
 * engine bars every frame. Update drives three motor sliders unless a park is running. Any slider
 * value change ends the park after syncing the other sliders from the controller. A stepped slider
 * picks which running-light group to pause or resume.
 */
using UnityEngine;

public class VortexCompactGUI : BasicCompactRideGUI {
	
	//main controller
	public VortexRideController vortexController;
	
	public SnappingSlider dreherMotorSlider;
	public SnappingSlider gondelMotorSlider;
	public SnappingSlider auslegerMotorSlider;
	
	public tk2dUIToggleButtonX mainHubToggle;
	public tk2dUIToggleButtonX restraintToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem parkButton;
	
	private bool isParking;

	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine2status;
	public AdjustableUIProgressBar engine3status;


	private void Awake() {
		// Replaces any controller assigned in the Inspector with the one found in the scene.
		vortexController = FindObjectOfType(typeof(VortexRideController)) as VortexRideController;
		// The toggles are reset before registerEvents runs, so these assignments reach no handler
		// of this class.
		initializeToggles ();
		registerEvents ();
	}
	
	private void Update() {
		
		if (!isParking) {
			vortexController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply (-1f, 1f, dreherMotorSlider.Value));

			vortexController.setSpeedFactorOfGondel(FRSGUIHelper.CalcFactorValueToApply (-1f, 1f, gondelMotorSlider.Value));

			vortexController.setSpeedFactorOfAusleger(FRSGUIHelper.CalcFactorValueToApply (-1f, 1f, auslegerMotorSlider.Value));

		}


		// The bars update even while parking, so they follow the motors as they wind down. Bar 2
		// reads the Ausleger factor and bar 3 the Gondel factor, which is the reverse of the
		// slider order.
		engine1status.Value = vortexController.getDreherSpeedFactor(false);
		engine2status.Value = vortexController.getSpeedFactorOfAuslegers(false);
		engine3status.Value = vortexController.getSpeedFactorOfGondel(false);
	}
	
	private void initializeToggles() {
		mainHubToggle.IsOn = false;
		restraintToggle.IsOn = false;
	}
	
	private void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		mainHubToggle.OnToggle += HandleMainHubToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		
		dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		gondelMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		auslegerMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
	}
	
	
	
	private void HandleMainHubToggleOnToggle(tk2dUIToggleButtonX obj) {
		vortexController.setHub(obj.IsOn);
		obj.setIsOnWithoutEvents(vortexController.hubIsUpOrGoingUp());
	}
	
	
	private void HandleSliderOnScrollStopsParking(SnappingSlider obj) {
		if (isParking) {
			overtakeSliderValues (obj);
		}

		isParking = false;
	}
	
	/// <summary>
	/// Unlike the triangle panel, this does not re-centre the sliders; they keep their positions
	/// until a later change resyncs them.
	/// </summary>
	private void HandleParkButtonOnClickUIItem(tk2dUIItem obj) {
		vortexController.park ();
		isParking = true;
	}
	
	private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj) {
		vortexController.setRestraints(obj.IsOn);
		obj.setIsOnWithoutEvents(vortexController.restraintsAreClosingOrClosed());
	}
	
	
	/// <summary>
	/// Each state toggles a pause rather than setting it; state names other than these four do
	/// nothing.
	/// </summary>
	private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj) {
		switch (obj.CurrentState) {
		case "running_lights_all":
			vortexController.togglePauseOfAllLauflichter();
			break;
		case "running_lights_turner":
			vortexController.togglePauseOfLauflichterOfGroup(0);
			break;
		case "running_lights_arm":
			vortexController.togglePauseOfLauflichterOfGroup(1);
			break;
		case "running_lights_back":
			vortexController.togglePauseOfLauflichterOfGroup(2);
			break;
		}		
	}


	protected override void customOvertakeRideStatus()
	{
		overtakeSliderValues ();
		restraintToggle.setIsOnWithoutEvents (vortexController.restraintsAreClosingOrClosed());
		mainHubToggle.setIsOnWithoutEvents (vortexController.hubIsUpOrGoingUp ());
	}

	/// <summary>
	/// exceptFrom is passed on so the slider the user just moved keeps its position. The dreher
	/// factor is read with true, while the other two are read with false.
	/// </summary>
	private void overtakeSliderValues(MonoBehaviour exceptFrom = null) {
		FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, FRSGUIHelper.calcScrollbarValueToApply (-1f, 1f, vortexController.getDreherSpeedFactor (true)), exceptFrom);

		FRSGUIHelper.overtakeSliderValue(gondelMotorSlider, FRSGUIHelper.calcScrollbarValueToApply (-1f, 1f, vortexController.getSpeedFactorOfGondel(false)), exceptFrom);

		FRSGUIHelper.overtakeSliderValue(auslegerMotorSlider, FRSGUIHelper.calcScrollbarValueToApply (-1f, 1f, vortexController.getSpeedFactorOfAuslegers(false)), exceptFrom);
	}

}

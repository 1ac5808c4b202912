/*
 * Connects this compact control panel to the MachineRideController found in the scene. Each frame,
 * unless a park is under way, the three slider values go through FRSGUIHelper with the range -1 to
 * 1 and are sent to the controller as speed factors, and the three progress bars are set from the
 * controller's factors. Pressing park sets isParking, which stops those per-frame writes so the
 * controller can bring the motors down. The next slider change copies the controller's target
 * factors into the other sliders and hands control back. The toggle handlers forward each request
 * and then set the toggle to the state the controller actually reached.
 */
using UnityEngine;

public class MachineCompactGUI : BasicCompactRideGUI {
	public MachineRideController machineController;
	public SnappingSlider dreherMotorSlider;
	public SnappingSlider gondelMotorSlider;
	public SnappingSlider traverseMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX mainHubToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public tk2dUIItem parkButton;
	/// <summary>
	/// True from a park click until the next slider change; while it is true, Update sends no
	/// slider values to the controller.
	/// </summary>
	private bool isParking = false;
	
	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine2status;
	public AdjustableUIProgressBar engine3status;
	
	
	private void Awake() {
		// The controller is looked up at Awake, so one must already exist in the scene, and this
		// lookup replaces whatever was assigned to the public field.
		machineController = FindObjectOfType(typeof(MachineRideController)) as MachineRideController;
		initializeToggles();
		registerEvents();
	}
	
	private void Update() {
		if (!isParking) {
			// With the range -1 to 1 these motors can run in both directions; the controller
			// further scales dreher and gondel by maxAllowedFactor, so with the hub down a full
			// slider gives only 0.2.
			machineController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1, 1, dreherMotorSlider.Value));
			machineController.setSpeedFactorOfGondel(FRSGUIHelper.CalcFactorValueToApply(-1, 1, gondelMotorSlider.Value));
			machineController.setTraverseSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1, 1, traverseMotorSlider.Value));
		}
		
		// The bars read the factors with target false, while overtakeSliderValues reads them with
		// true.
		engine1status.Value = machineController.getDreherSpeedFactor(false);
		engine2status.Value = machineController.getTargetSpeedOfGondel(false);
		engine3status.Value = machineController.getTraverseSpeedFactor(false);
	
	}
	
	private void initializeToggles() {
		restraintToggle.IsOn = false;
		mainHubToggle.IsOn = false;
	}
	
	private void registerEvents() {
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		mainHubToggle.OnToggle += HandleMainHubToggleOnToggle;
		lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		gondelMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
		traverseMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
	}

	/// <summary>
	/// Only the first change after a park resyncs the sliders. The slider that was moved is passed
	/// as the exception, so the user's new value is kept.
	/// </summary>
	private void HandleSliderOnScrollStopsParking(SnappingSlider obj)
	{
		if(isParking){
			overtakeSliderValues(obj);
		}
		isParking = false;
	}

	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj)
	{
		// park acts only when the restraints are not fully open, but isParking is set either way,
		// so slider writes stop even if nothing was parked.
		machineController.park();
		isParking = true;
	}

	private void HandleMainHubToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		machineController.setMainHub(obj.IsOn);
		// The handler is detached while the toggle is corrected so the correction does not call
		// setMainHub again. Example: the user switches the hub on with the restraints open,
		// toogleMainHub refuses, isMainHubGoingUp is false, and the toggle goes back off.
		obj.OnToggle -= HandleMainHubToggleOnToggle;
		obj.IsOn = machineController.isMainHubGoingUp();
		obj.OnToggle += HandleMainHubToggleOnToggle;
	}

	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		machineController.setRestraints(obj.IsOn);
		
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		// The toggle is set to the result and not to the request, so a refused close, for example
		// while the ride is moving, shows the toggle off again.
		obj.IsOn = machineController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}

	private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj){
		// Each state toggles the pause of one running light group: 0 gondels, 1 turner, 2
		// traverse. Any other state name is ignored.
		switch (obj.CurrentState) {
		case "running_lights_all":
			machineController.togglePauseOfAllLauflichter();
		break;
		case "running_lights_gondels":
			machineController.togglePauseOfLauflichterOfGroup(0);
		break;
		case "running_lights_turner":
			machineController.togglePauseOfLauflichterOfGroup(1);
		break;
		case "running_lights_traverse":
			machineController.togglePauseOfLauflichterOfGroup(2);
		break;
		}
	}
	
	/// <summary>
	/// Loads the ride's present state into the controls without firing their handlers, so showing
	/// the panel does not send old control values to the ride.
	/// </summary>
	protected override void customOvertakeRideStatus ()
	{	
		overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(machineController.restraintsAreClosingOrClosed());
		mainHubToggle.setIsOnWithoutEvents(machineController.isMainHubSafeUp() || machineController.isMainHubGoingUp());
	}
		
	/// <summary>
	/// exceptFrom names one slider to leave untouched; null refreshes all three. Target factors are
	/// mapped back to slider positions with the same -1 to 1 range that Update uses, dreher and gondel
	/// divided by the cap that Update applied.
	/// </summary>
	void overtakeSliderValues(MonoBehaviour exceptFrom = null)
	{
		FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1, 1, machineController.getDreherSpeedFactor(true) / machineController.maxAllowedFactor()), exceptFrom);
		FRSGUIHelper.overtakeSliderValue(gondelMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1, 1, machineController.getTargetSpeedOfGondel(true) / machineController.maxAllowedFactor()), exceptFrom);
		FRSGUIHelper.overtakeSliderValue(traverseMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1, 1, machineController.getTraverseSpeedFactor(true)), exceptFrom);
	}
}

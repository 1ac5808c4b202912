/*
 * Runs the techno ride from a compact panel. Every frame, Update pushes the three motor sliders
 * into the TechnoRideController found in Awake and fills three progress bars from the motors'
 * current state. The toggle handlers pass the user's request to the controller and then set the
 * toggle to the state the controller actually reached, so a refused request snaps the button back.
 * customOvertakeRideStatus works the other way round: it copies the controller's state into the
 * widgets without raising their events.
 */
using UnityEngine;

public class TechnoCompactGUI : BasicCompactRideGUI {
	public TechnoRideController technoController;
	public SnappingSlider dreherMotorSlider;
	public SnappingSlider gondelnMotorSlider;
	public SnappingSlider gondelHubMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX mainHubToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine2status;
	public AdjustableUIProgressBar engine3status;
	
	void Awake () {
		// Looked up once. Update and every handler use it without a null check, so the scene must
		// contain a TechnoRideController.
		technoController = FindObjectOfType(typeof(TechnoRideController)) as TechnoRideController;
		initializeToggles();
		registerEvents();
	}
	
	void Update(){
		technoController.setDreherSpeedFactor(dreherMotorSlider.Value);
		technoController.setGondelsSpeedFactor(gondelnMotorSlider.Value);
		technoController.setGondelHubAngleFactor(gondelHubMotorSlider.Value);
		
		// Abs folds reverse running into the same positive bar. The gondola and gondola-lift bars
		// read only the first controller in each array.
		engine1status.Value = Mathf.Abs(technoController.dreherMotorController.getSpeedFactor(false));
		engine2status.Value = Mathf.Abs(technoController.gondelMotorControllers[0].getSpeedFactor(false));
		engine3status.Value = technoController.gondelHubControllers[0].getCurrentValueAsFactor();
	}
	
	private void initializeToggles(){
		restraintToggle.IsOn = false;
		mainHubToggle.IsOn = false;
	}
	
	private void registerEvents(){
		restraintToggle.OnToggle+= HandleRestraintToggleOnToggle;
		mainHubToggle.OnToggle+=HandleMainHubToggleOnToggle;
		lauflichtSlider.OnStateChanged+= HandleRunningLightsSliderOnStateChanged;
	}
	
	void HandleMainHubToggleOnToggle (tk2dUIToggleButtonX obj){
		technoController.setMainHub(obj.IsOn);
		// The handler is detached while the toggle is corrected, so setting IsOn does not re-enter
		// this method and call setMainHub a second time.
		obj.OnToggle -= HandleMainHubToggleOnToggle;
		obj.IsOn = technoController.isMainHubGoingUp();
		obj.OnToggle += HandleMainHubToggleOnToggle;
	}
	
	void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj){
		technoController.setRestraints(obj.IsOn);
		obj.OnToggle -= HandleRestraintToggleOnToggle;
		obj.IsOn = technoController.restraintsAreClosingOrClosed();
		obj.OnToggle += HandleRestraintToggleOnToggle;
	}
	
	void HandleRunningLightsSliderOnStateChanged (SteppedSnappingSlider obj)
	{
		// Each state picks a light group on the controller: 0 turner, 1 gondolas, 2 lifts, 3
		// podium. Any other state string does nothing.
		switch(obj.CurrentState){
		case "running_lights_all":
			technoController.togglePauseOfAllLauflichter();
			break;
		case "running_lights_gondels":
			technoController.togglePauseOfLauflichterOfGroup(1);
			break;
		case "running_lights_turner":
			technoController.togglePauseOfLauflichterOfGroup(0);
			break;
		case "running_lights_lifts":
			technoController.togglePauseOfLauflichterOfGroup(2);
			break;
		case "running_lights_podium":
			technoController.togglePauseOfLauflichterOfGroup(3);
			break;
		}
	}
	protected override void customOvertakeRideStatus (){
		dreherMotorSlider.Value = technoController.getDreherSpeedFactor();
		// setSpeedFactorOfGondels negates the value it is given, so the gondola factor is read
		// back through a 0 to -1 range before it is placed on the slider.
		FRSGUIHelper.overtakeSliderValue(gondelnMotorSlider,FRSGUIHelper.calcScrollbarValueToApply(0f,-1f,technoController.getTargetSpeedFactorOfGondels()));
		gondelHubMotorSlider.Value = technoController.getGondelHubAngleFactor();
		restraintToggle.setIsOnWithoutEvents(technoController.restraintsAreClosingOrClosed());
		// The lift counts as on when it is fully up or still rising, which matches what the toggle
		// handler leaves the button showing.
		mainHubToggle.setIsOnWithoutEvents(technoController.isMainHubSafeUp() || technoController.isMainHubGoingUp());
	}
}

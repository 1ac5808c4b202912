/*
 * Full-panel controls for the techno ride. Each frame, scrollbars feed the turner, gondola and
 * gondola-lift factors into the TechnoRideController. Two toggles request restraint and main-lift
 * moves, and four more each pause or resume one running-light group. After a restraint or lift
 * request the toggle is reset to the state the controller reached, and customOvertakeRideStatus
 * loads every widget from the controller without triggering the handlers.
 */
using UnityEngine;

public class TechnoPanelGUI : BasicPanelRideGUI {
	
	private TechnoRideController technoController;
	
	public tk2dUIScrollbar dreherMotorSlider;
	public tk2dUIScrollbar gondelnMotorSlider;
	public tk2dUIScrollbar gondelHubMotorSlider;
	public tk2dUIToggleButtonX restraintToggle;
	public tk2dUIToggleButtonX mainHubToggle;
	
	public tk2dUIToggleButtonX gondolaLLToggle;
	public tk2dUIToggleButtonX gondolaLiftLLToggle;
	public tk2dUIToggleButtonX gondolaTurnerToggle;
	public tk2dUIToggleButtonX podiumLLToggle;
	
	void Awake () {
		technoController = FindObjectOfType(typeof(TechnoRideController)) as TechnoRideController;
		registerEvents();
	}
	
	void registerEvents(){
		restraintToggle.OnToggle+= HandleRestraintToggleOnToggle;
		mainHubToggle.OnToggle+= HandleMainHubToggleOnToggle;
		gondolaLLToggle.OnToggle+= HandleGondolaLLToggleOnToggle;
		gondolaLiftLLToggle.OnToggle+= HandleGondolaLiftLLToggleOnToggle;
		gondolaTurnerToggle.OnToggle+= HandleGondolaTurnerToggleOnToggle;
		podiumLLToggle.OnToggle+= HandlePodiumLLToggleOnToggle;
	}
	
	/// <summary>
	/// Values are sent every frame, even when unchanged. The controller caps turner and gondola
	/// factors at 0.05 and ignores the lift angle until the main lift is up, so these settings take
	/// effect once it gets there.
	/// </summary>
	void Update(){
		technoController.setDreherSpeedFactor(dreherMotorSlider.Value);
		technoController.setGondelsSpeedFactor(gondelnMotorSlider.Value);
		technoController.setGondelHubAngleFactor(gondelHubMotorSlider.Value);
	}
	
	void HandlePodiumLLToggleOnToggle (tk2dUIToggleButtonX obj){
		// The toggle's own IsOn is not read here; each click flips the group's pause state.
		// customOvertakeRideStatus realigns the buttons using isLaufLichterGroupOn.
		technoController.togglePauseOfLauflichterOfGroup(3);
	}
	
	void HandleGondolaTurnerToggleOnToggle (tk2dUIToggleButtonX obj){
		technoController.togglePauseOfLauflichterOfGroup(0);
	}
	
	void HandleGondolaLiftLLToggleOnToggle (tk2dUIToggleButtonX obj){
		technoController.togglePauseOfLauflichterOfGroup(2);
	}
	
	void HandleGondolaLLToggleOnToggle (tk2dUIToggleButtonX obj){
		technoController.togglePauseOfLauflichterOfGroup(1);
	}
	
	void HandleMainHubToggleOnToggle (tk2dUIToggleButtonX obj){
		technoController.setMainHub(obj.IsOn);
		// setIsOnWithoutEvents corrects the button without raising OnToggle again. A refused
		// raise, for example while the restraints are open, leaves it off.
		obj.setIsOnWithoutEvents(technoController.isMainHubGoingUp());
	}
	
	void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj){
		technoController.setRestraints(obj.IsOn);
		obj.setIsOnWithoutEvents(technoController.restraintsAreClosingOrClosed());
	}
	
	protected override void customOvertakeRideStatus (){
		dreherMotorSlider.Value = technoController.getDreherSpeedFactor();
		// Gondola speed is stored negated in the motors, hence the 0 to -1 range when reading it
		// back.
		gondelnMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(0f,-1f,technoController.getTargetSpeedFactorOfGondels());
		gondelHubMotorSlider.Value = technoController.getGondelHubAngleFactor();
		restraintToggle.setIsOnWithoutEvents(technoController.restraintsAreClosingOrClosed());
		mainHubToggle.setIsOnWithoutEvents(technoController.isMainHubSafeUp() || technoController.isMainHubGoingUp());
		gondolaLLToggle.setIsOnWithoutEvents(technoController.isLaufLichterGroupOn(1));
		gondolaLiftLLToggle.setIsOnWithoutEvents(technoController.isLaufLichterGroupOn(2));
		gondolaTurnerToggle.setIsOnWithoutEvents(technoController.isLaufLichterGroupOn(0));
		podiumLLToggle.setIsOnWithoutEvents(technoController.isLaufLichterGroupOn(3));
	
	}
}

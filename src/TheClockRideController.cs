/*
 * Enforces the clock ride's operating order. Restraints may toggle only while the engines are
 * parked and the plate is raised. The plate may move only with the restraints closed and the
 * engines parked. The motors respond only when the restraints are not open and the plate is fully
 * lowered. Refused actions show text and button hints, and restraint changes are reported to the
 * people controller.
 */
using UnityEngine;

public class TheClockRideController : BasicRideController {
	
	//exports
	public SinRotationController hauptMotorController;
	public ParkableMotorController gondelMotorController;
	/// <summary>
	/// This field is not looked up in Awake, so it must be assigned in the scene.
	/// </summary>
	public LoweringController loweringController;
	public MovingRestraintController restraintController;
	
	private void Awake(){
		if(hauptMotorController == null) hauptMotorController = GameObject.Find("Arm").GetComponent<SinRotationController>();
		if(gondelMotorController == null) gondelMotorController = GameObject.FindGameObjectWithTag("Gondel").GetComponent<ParkableMotorController>();
		if(restraintController == null) restraintController = FindObjectOfType(typeof(MovingRestraintController)) as MovingRestraintController;
	}
	
	//Controll
	public void setHauptMotorSpeedFactor(float val){
		if(movementAllowed()) hauptMotorController.setTargetAngleFactor(val);
	}
	public float getHauptMotorSpeedFactor(bool target=false){
		return hauptMotorController.getAngleFactor(target);
	}
	public void setGondelMotorSpeedFactor(float val){
		if(movementAllowed())gondelMotorController.setSpeedFactor(val);
	}
	public float getGondelMotorSpeedFactor(bool target=false){
		return gondelMotorController.getSpeedFactor(target);
	}
	public override bool isParked () {
		return enginesParked() && loweringController.isRaised;
	}
	public bool enginesParked(){
		return hauptMotorController.isParked() && gondelMotorController.isParked();
	}
	
	private void toggleRestraint(){
		if(isParked()) {
			restraintController.toggle();
		}
	}
	/// <summary>
	/// r is the toggle's new IsOn, where true means closed. The restraints are only toggled, and
	/// only when the ride is parked. If opening was asked for (r false) but the restraints are
	/// neither opening nor open afterwards, the request was refused and the park and lift hints
	/// appear.
	/// </summary>
	public void setRestraints(bool r){
		toggleRestraint();
		if(!r && !restraintsAreOpeningOrOpened()){
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first_and_lift_groundplate", "Please park ride first and lift plate."), 4);
			HintGUI.getInstance().showObjectHints("parkButton");
			HintGUI.getInstance().showObjectHints("liftButton");
		}
		// Guests are shown once the restraints are closing or closed. rideGotOpened is reported in
		// every other case, including a refused close.
		if(restraintsAreClosingOrClosed()){
			PeopleController.Instance.startShowingPeople();
		} else {
			PeopleController.Instance.rideGotOpened();
		}
	}
	
	public bool restraintsAreClosingOrClosed(){
		return restraintController.isClosing() || restraintController.isClosed();
	}
	public bool restraintsAreOpeningOrOpened(){
		return restraintController.isOpening() || restraintController.isOpened();
	}
	public void park(){
		if(movementAllowed()){
			// The main motor is parked by driving its target angle factor to zero, while the
			// gondola motor has its own park mode.
			hauptMotorController.setTargetAngleFactor(0);
			gondelMotorController.activateParkMode();
		}
	}
	
	public bool movementAllowed () {
		return !restraintController.isOpened() && loweringController.isLowered;
	}
	
	private void toogleLowering(){
		if(restraintController.isClosed() && enginesParked()){
			loweringController.toggle();
		}
	}
	/// <summary>
	/// m is the lowering toggle's new IsOn, where true means down. If down was asked for but the
	/// plate is not going down, the restraints were not closed. If up was asked for but the plate
	/// is not going up, the engines were not parked.
	/// </summary>
	public void setLowering(bool m){
		toogleLowering();
		bool isRaising = isLoweringGoingUp();
		bool isLowering = isLoweringGoingDown();
		if(m && !isLowering) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("close_restraints_before_lowering", "Please close restraints first, before using the lowering."), 4);
			HintGUI.getInstance().showObjectHints("restraintToggle");
		}
		if(!m && !isRaising) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_engines_before_lowering", "Please park engines, before raising the plate."), 4);
			HintGUI.getInstance().showObjectHints("parkButton");
		}
	}
	
	public bool isLoweringGoingUp(){
		return loweringController.isRaising;
	}
	public bool isLoweringGoingDown(){
		return loweringController.isLowering;
	}
	public bool isLoweringDown(){
		return loweringController.isLowered;
	}
	public bool isLoweringGoingDownOrDown(){
		return isLoweringGoingDown() || isLoweringDown();
	}
	public bool isLoweringSafeUp (){
		return loweringController.isRaised;
	}
	
	public override bool isInInitialState ()
	{
		return isParked() && restraintController.isOpened();
	}
}

/*
 * Coordinates the ride's motors, restraints and main hub, and enforces the order in which they may
 * be used. Restraints toggle only while everything is parked. The hub rises only with closed
 * restraints and lowers only when all motors are parked. Motor speeds and parking are accepted
 * only while the restraints are not opened and the hub is up. Refusals show a localized hint and
 * highlight the control to use first.
 */
using UnityEngine;
using System;

public class VortexRideController : BasicRideController {

	public ParkableMotorController dreherMotorController;
	public ParkableMotorController[] gondelMotorControllers;
	public ParkableMotorController[] auslegerMotorControllers;
	public MovingRestraintController restraintController;
	public AdjustableHubController hubController;

	// Use this for initialization
	void Start () {
		// Unity calls this class's Start by name, so the base setup runs only through this
		// explicit call.
		base.Start ();
	}

	void Awake(){
		// References set in the inspector are kept; the scene search is only a fallback.
		if(restraintController ==  null){
				restraintController = FindObjectOfType(typeof(MovingRestraintController)) as MovingRestraintController;
		}

		if(hubController ==  null){
			hubController = FindObjectOfType(typeof(AdjustableHubController)) as AdjustableHubController;
		}
	}

	public bool hubIsParked(){
		return hubController.isSafe() && hubController.isDown ();
	}
	
	public bool hubIsUp(){
		return hubController.isSafe() && hubController.isUp ();
	}

	public bool hubIsUpOrGoingUp(){
		// Also true when targetFactor is 1, even if the hub does not yet report being up.
		return hubIsUp() || hubController.targetFactor == 1;
	}
	
	private void hubUp(){
		if(restraintController.isClosed()){
			hubController.setHubFactor (1);
		} else {
			// HINT
			HintGUI.getInstance().showTextHint( Localization.Instance.s("close_restraints_before_mainlift" , "Please close restraints first, before using the main lift.") , 4f);
			HintGUI.getInstance().showObjectHints("restraintToggle");
		}
	}
	
	private void hubDown(){
		// Lowering requires the dreher controller and every gondel and ausleger controller to be
		// parked.
		if(gondelsParked() && dreherMotorController.isParked() && auslegerParked()){
			hubController.setHubFactor (0);
		} else {
			// HINT
			HintGUI.getInstance().showTextHint( Localization.Instance.s("park_ride_first" , "Please park ride first.") , 4f);
			HintGUI.getInstance().showObjectHints("parkButton");
		}
	}
	
	public void setHub(bool up){
		if(up){
			hubUp();
		} else {
			hubDown();
		}
	}

	private bool gondelsParked(){
		foreach (ParkableMotorController c in gondelMotorControllers) {
			if(!c.isParked()){
				return false;
			}
		}
		return true;
	}

	private bool auslegerParked(){
		foreach (ParkableMotorController c in auslegerMotorControllers) {
			if(!c.isParked()){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Parked means every motor is parked and the hub is both safe and down.
	/// </summary>
	public override bool isParked(){
		return dreherMotorController.isParked() && this.gondelsParked () && this.auslegerParked () && this.hubIsParked ();
	}

	/// <summary>
	/// The initial state additionally requires the restraints to be fully opened.
	/// </summary>
	public override bool isInInitialState(){
		return isParked() && restraintController.isOpened ();
	}

	private void toggleRestraint(){
		if(isParked()){
			restraintController.toggle ();
		}
	}
	
	public void setRestraints(bool r){
		// toggleRestraint does nothing unless the ride is parked. If an open was requested and the
		// restraints are still not opening or opened, the park hint is shown.
		toggleRestraint ();
		if (!r && !restraintsAreOpeningOrOpened ()) {
			HintGUI.getInstance().showTextHint( Localization.Instance.s("park_ride_first" , "Please park ride first.") , 4f);
			HintGUI.getInstance().showObjectHints("parkButton");
		}
		// Closing or closed restraints start showing people; any other state reports the ride as
		// opened.
		if(restraintsAreClosingOrClosed()){
			PeopleController.Instance.startShowingPeople(0f , 1f);
		} else {
			PeopleController.Instance.rideGotOpened();
		}
	}

	public bool restraintsAreClosingOrClosed(){
		return this.restraintController.isClosing () || this.restraintController.isClosed ();
	}
	
	public bool restraintsAreOpeningOrOpened(){
		return this.restraintController.isOpening () || this.restraintController.isOpened ();
	}

	public void park(){
		if (movementAllowed ()) {
			dreherMotorController.activateParkMode ();
			foreachMotorController (gondelMotorControllers , this.parkMotor);
			foreachMotorController (auslegerMotorControllers , this.parkMotor);
		}
	}

	private void parkMotor(ParkableMotorController p){
		p.activateParkMode ();
	}

	public bool movementAllowed(){
		// Blocked only by isOpened(); the states reported by isOpening() and isClosing() are not
		// checked here.
		return !restraintController.isOpened() && this.hubIsUp();
	}

	public void setSpeedFactorOfGondel(float val){
		if(movementAllowed()){
			foreachMotorController (gondelMotorControllers , delegate(ParkableMotorController obj) {
				obj.setSpeedFactor(val);
			});
		}
	}

	public float getSpeedFactorOfGondel(bool target = false){
		// Reads only the first gondel controller, since setSpeedFactorOfGondel writes the same
		// value to every one; the array must therefore hold at least one element.
		return this.gondelMotorControllers[0].getSpeedFactor (target);
	}

	public void setSpeedFactorOfAusleger(float val){
		if(movementAllowed()){
			foreachMotorController (auslegerMotorControllers , delegate(ParkableMotorController obj) {
				obj.setSpeedFactor(val);
			});
		}
	}

	public float getSpeedFactorOfAuslegers(bool target = false){
		// Like the gondel getter, this needs at least one ausleger controller and reads element 0
		// as representative.
		return this.auslegerMotorControllers [0].getSpeedFactor (target);
	}

	public void setDreherSpeedFactor(float val){
		if(movementAllowed()){
			dreherMotorController.setSpeedFactor(val);
		}
	}

	/// <summary>
	/// Unlike the other two getters, this one defaults to the target speed factor.
	/// </summary>
	public float getDreherSpeedFactor(bool target = true){
		return this.dreherMotorController.getSpeedFactor (target);
	}

	public void foreachMotorController(ParkableMotorController[] motors , Action<ParkableMotorController> action){
		foreach (ParkableMotorController c in motors) {
			action.Invoke(c);
		}
	}

}

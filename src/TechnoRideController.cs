/*
 * Enforces the techno ride's safety interlocks over its motors, restraints and main lift, all
 * found in Awake. The restraints may move only while the main lift is safely down. The lift may
 * move only while the gondola lifts are parked and the restraints are fully closed. Turner and
 * gondola speed is capped at 0.05, and gondola-lift angles are ignored, until the lift is up. The
 * set methods attempt the change, inspect the resulting state, and show a hint naming the step
 * that must come first.
 */
using UnityEngine;

public class TechnoRideController : BasicRideController {
	
	public ParkableMotorController dreherMotorController;
	public ParkableMotorController[] gondelMotorControllers;
	
	public LimitMotorController[] gondelHubControllers;
	
	private MovingRestraintController restraintController;
	private VerticalHubController mainHubController;
	
	void Awake(){
		gondelMotorControllers = FindObjectsOfType(typeof(GondelMotorController)) as GondelMotorController[];
		restraintController = FindObjectOfType(typeof(MovingRestraintController)) as MovingRestraintController;
		// The lift is found by the GameObject name "Hub"; if no object has that name, Awake
		// throws.
		mainHubController = GameObject.Find("Hub").GetComponent<VerticalHubController>();
		gondelHubControllers = FindObjectsOfType(typeof(LimitMotorController)) as LimitMotorController[];
	}
	
	public bool gondelsParked(){
		// Any gondola motor with nonzero speed means the gondolas are not parked. An empty array
		// counts as parked.
		foreach(SmoothMotorController c in gondelMotorControllers){
			Debug.Log(c.getSpeed());
			if (c.getSpeed() != 0){
				return false;
			}
		}
		return true;
		
	}
	
	/// <summary>
	/// Parked means the turner and all gondolas are stopped and the main lift is back at its start
	/// height.
	/// </summary>
	public override bool isParked(){
		return (dreherMotorController.getSpeed() == 0 && gondelsParked() && mainHubController.isSafe);
	}
	
	public override bool isInInitialState(){
		return isParked() && restraintController.isOpened();
	}
	
	private void toggleRestraint(){
		//only if mainhub is safe down
		if (mainHubController.isSafe && !mainHubController.isUp){
			restraintController.toggle();
		}
	}
	
	public void setRestraints(bool r){
		// r is the requested state, true meaning closed. Only a refused opening gets a hint,
		// because only a lift that is not down blocks the restraints.
		toggleRestraint();
		
		if (!r && !restraintsAreOpeningOrOpened()){
			//the restraints cant open because the mainlift is not down
			if ( (!mainHubController.isSafe || mainHubController.isUp)){
				HintGUI.getInstance().showTextHint( Localization.Instance.s("drive_down_mainlift_first", "Please drive down the main lift first."),4f);
				HintGUI.getInstance().showObjectHints("mainHubToggle");
			}
		}
		
		// People are shown once the restraints close or are closing, and are removed otherwise,
		// whether or not the toggle succeeded.
		if (restraintsAreClosingOrClosed()){
			PeopleController.Instance.startShowingPeople(0f,1f);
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
		// Parking is refused only while the restraints are fully open; it is still allowed while
		// they are opening or closing.
		if (movementAllowed()){
			dreherMotorController.activateParkMode();
			parkGondels();
			parkGondelHubs();
			
		}
	}
	
	public void parkGondels(){
		foreach(ParkableMotorController contr in gondelMotorControllers){
			contr.activateParkMode();
		}
	}
	
	public bool movementAllowed(){
		return !restraintController.isOpened();
	}
	
	public float maxAllowedFactor(){
		// Example: a slider at 0.8 is sent as 0.05 until the lift reaches the top, and only then
		// passes unchanged. Negative values are never capped.
		if (mainHubController.isUp){
			return 1f;
		} else {
			return 0.05f;
		}
	}
	
	private void setSpeedFactorOfGondels(float val){
		foreach(ParkableMotorController cont in gondelMotorControllers){
			// Gondola motors receive the negated factor, so the GUIs read gondola factors back
			// through a 0 to -1 range.
			cont.setSpeedFactor(-val);
		}
	}
	
	public float getTargetSpeedOfGondels(){
		// Only the first gondola motor is read; an empty array throws here.
		return gondelMotorControllers[0].targetVelocity;
	}
	
	public float getTargetSpeedFactorOfGondels(){
		return gondelMotorControllers[0].getSpeedFactor(true);
	}
	
	private void toogleMainHub(){
		//only if the gondel lifts are all parked and the restraints are closed
		if (gondelHubsAreParked() && !restraintController.isOpened() && !restraintController.isClosing() && !restraintController.isOpening()){
			mainHubController.toggle();
		}
	}
	
	public void setMainHub(bool m){
		// m is the requested lift state, true meaning up. After the toggle attempt, the lift's new
		// direction is compared with the request to pick the hint.
		toogleMainHub();
		bool isGoingUp = isMainHubGoingUp();
		bool isGoingDown = isMainHubGoingDown();
		
		if (m && !isGoingUp){
			//the main hub wouldn't go up because the restraints are not closed
			HintGUI.getInstance().showTextHint( Localization.Instance.s("close_restraints_before_mainlift", "Please close restraints first, before using the main lift."),4f);
			HintGUI.getInstance().showObjectHints("restraintToggle");
		}
		
		if (!m && !isGoingDown){
			//the main hub wouldn't go down because the gondel lifts are not parked
			HintGUI.getInstance().showTextHint( Localization.Instance.s("park_gondolas_before_mainlift", "Please park the gondola lifts, before using the main lift."),4f);
			HintGUI.getInstance().showObjectHints("mainHubToggle");
		}
	}
	
	public bool isMainHubGoingUp(){
		return mainHubController.isGoingUp();
	}
	
	public bool isMainHubGoingDown(){
		return mainHubController.isGoingDown();
	}
	
	public bool isMainHubSafeUp(){
		return mainHubController.isSafeUp();
	}
	
	public float setDreherSpeedFactor(float val){
		float maxAllowed = maxAllowedFactor();
		val = val > maxAllowed ? maxAllowed : val;
		dreherMotorController.setSpeedFactor(val);
		return val;
	}
	
	public float getDreherSpeedFactor(){
		return  dreherMotorController.getSpeedFactor(true);
	}
	
	public float setGondelsSpeedFactor(float val){
		float maxAllowed = maxAllowedFactor();
		val = val > maxAllowed ? maxAllowed : val;
		setSpeedFactorOfGondels(val);
		return val;
	}
	
	public void setGondelHubAngleFactor(float val){
		// Angle targets are dropped while the lift is not fully up; the GUIs resend them every
		// frame, so they apply once it arrives.
		if (mainHubController.isUp){
			foreach(LimitMotorController hubctr in gondelHubControllers){
				hubctr.targetAngleFactor = val;
			}
		}
	}
	
	public float getGondelHubAngleFactor(){
		// Only the first gondola-lift controller is read as the shared target.
		return gondelHubControllers[0].targetAngleFactor;
	}
	
	public void parkGondelHubs(){
		foreach(LimitMotorController contr in gondelHubControllers){
			contr.park();
		}
	}
	
	public bool gondelHubsAreParked(){
		foreach(LimitMotorController contr in gondelHubControllers){
			// Returns false at the first lift that is not parked. An empty array counts as parked,
			// which lets the main lift move.
			if (!contr.isParked()){
				return false;
			}
		}
		return true;
	}
	
	
}

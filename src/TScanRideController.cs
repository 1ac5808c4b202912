/*
 * Coordinates the TScan ride's arm motor, dreher motor, restraints and hub, and gates each action
 * on the state of the others. Awake looks up unassigned references from scene objects named Arm,
 * Dreher, Gondeln and Mast; adjustableHubController gets no such fallback. Motors move only while
 * the restraints aren't fully open and the hub is up and safe. Restraints toggle only when parked,
 * the hub rises only with the restraints closed, and it lowers only with the arm parked.
 */
using UnityEngine;

public class TScanRideController : BasicRideController {
	
	public ArmMotorController hauptMotorController;
	public ParkableMotorController dreherMotorController;
	public MovingRestraintController restraintController;
	public HubController hubController;
	public AdjustableHubController adjustableHubController;

	private void Awake() {
		if (this.hauptMotorController == null) {
			this.hauptMotorController = GameObject.Find("Arm").GetComponent<ArmMotorController>();
		}
		if (this.dreherMotorController == null) {
			this.dreherMotorController = GameObject.Find("Dreher").GetComponent<ParkableMotorController>();
		}
		if (this.restraintController == null) {
			this.restraintController = GameObject.Find("Gondeln").GetComponent<MovingRestraintController>();
		}
		if (this.hubController == null) {
			this.hubController = GameObject.Find("Mast").GetComponent<HubController>();
		}
	}

	public void setHauptMotorSpeedFactor(float val) {
		if (movementAllowed()) {
			hauptMotorController.setSpeedFactor(val);
		}
	}
	
	public float getHauptMotorSpeedFactor() {
		// Both getters return the target factor (the true flag), which the GUIs use to resync
		// their sliders.
		return hauptMotorController.getSpeedFactor(true);
	}
	
	public void setDreherMotorSpeedFactor(float val) {
		if (movementAllowed()) {
			dreherMotorController.setSpeedFactor(val);
		}
	}
	
	public float getDreherMotorSpeedFactor() {
		return dreherMotorController.getSpeedFactor(true);
	}
	
	public override bool isParked() {
		// Parked means the arm is parked and the hub is down and safe; the dreher motor isn't
		// consulted.
		return this.hauptMotorController.isParked() && this.hubIsParked();
	}

	private void toggleRestraint() {
		if (this.isParked()) {
			this.restraintController.toggle();
		}
	}
	
	public void setRestraints(bool r) {
		
		// The toggle runs before the state is read, so the hint and PeopleController see the
		// result. An open request while unparked leaves the restraints closed and shows the park
		// hint.
		toggleRestraint();
		
		if (!r && !restraintsAreOpeningOrOpened()) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first", "Please park ride first."));
			HintGUI.getInstance().showObjectHints("parkButton");
		}
		if (restraintsAreClosingOrClosed()) {
			PeopleController.Instance.startShowingPeople(0, 1);
		} else {
			PeopleController.Instance.rideGotOpened();
		}
	}
	
	public bool restraintsAreClosingOrClosed() {
		return this.restraintController.isClosing() || this.restraintController.isClosed();
	}
	
	public bool restraintsAreOpeningOrOpened() {
		return this.restraintController.isOpening() || this.restraintController.isOpened();
	}
	
	public bool hubIsParked() {
		// isSafe with isUp false counts as down; isHubSafeUp is the same check with isUp true.
		return this.hubController.isSafe() && !this.hubController.isUp;
	}
	
	private void hubUp() {
		if (this.restraintController.isClosed()) {
			this.hubController.up();
		} else {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("close_restraints_before_mainlift", "Please close restraints first, before using the main lift."));
			HintGUI.getInstance().showObjectHints("restraintToggle");
		}
	}
	
	private void hubDown() {
		if (this.hauptMotorController.isParked()) {
			this.hubController.down();
		} else {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first", "Please park ride first."));
			HintGUI.getInstance().showObjectHints("parkButton");
		}
	}

	/// <summary>
	/// Each direction checks its own precondition and shows a hint instead of moving when that
	/// check fails.
	/// </summary>
	public void setHub(bool up) {
		if (up) {
			this.hubUp();
		} else {
			this.hubDown();
		}
	}
	
	public bool isHubGoingUp() {
		return this.hubController.isGoingUp();
	}
	
	public bool isHubGoingDown() {
		return this.hubController.isGoingDown();
	}
	
	public bool isHubSafeUp() {
		return this.hubController.isSafe() && this.hubController.isUp;
	}
	
	public void park() {
		if (movementAllowed()) {
			hauptMotorController.activateParkMode();
			dreherMotorController.activateParkMode();
		}
	}
	
	public bool movementAllowed() {
		// Speed changes and park requests are ignored until isSafe holds with the hub up.
		return !restraintController.isOpened() && hubController.isUp && hubController.isSafe();
	}
	
	public override bool isInInitialState() { //or boarding ready
		// hubIsParked is already part of isParked, so boarding-ready adds only the restraints
		// being fully open.
		return this.isParked() && this.hubIsParked() && this.restraintController.isOpened();
	}
}

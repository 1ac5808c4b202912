/*
 * Coordinates the starship ride's main and cross motors, lowering plate, restraints and gondola
 * hinges, and gates each action on the state of the others. Motor speeds are applied only while
 * the restraints aren't fully open and the plate is lowered. Restraints toggle only when the
 * engines are parked and the plate is raised. The plate toggles only when the restraints are
 * closed and the engines are parked. customUpdate stiffens the hinge damping while parked and
 * loosens it once both motors have a nonzero target.
 */
using UnityEngine;

public class StarshipRideController : BasicRideController {
	public ParkableMotorController hauptMotorController;
	public RotationMotorController kreuzMotorController;
	public LoweringController loweringController;
	public HingeJoint[] gondelHinges;
	public MovingRestraintController restraintController;

	protected override void customUpdate() {
		// Damping is 5 while parked and 0.5 once both target factors are nonzero; when only one
		// motor targets nonzero, the previous damping stays.
		if (this.enginesParked()) {
			this.setGondelDamping(5f);
		} else {
			if (this.getHauptMotorSpeedFactor(true) != 0 && this.getGondelMotorSpeedFactor(true) != 0) {
				this.setGondelDamping(0.5f);
			}
		}
	}

	//used for making the stop more cool
	private void setGondelDamping(float val) { 
		// A fresh JointSpring leaves spring and targetPosition at zero, so only the damper acts on
		// the hinges.
		JointSpring spring = new JointSpring();
		spring.damper = val;
		foreach (HingeJoint hinge in this.gondelHinges) {
			hinge.spring = spring;
		}
	}

	public void setHauptMotorSpeedFactor(float val) {
		if (movementAllowed()) {
			hauptMotorController.setSpeedFactor(val);
		}
	}

	public float getHauptMotorSpeedFactor(bool target = false) {
		return this.hauptMotorController.getSpeedFactor(target);
	}

	public void setGondelMotorSpeedFactor(float val) {
		if (movementAllowed()) {
			Debug.Log(val);
			kreuzMotorController.setSpeedFactor(val);
		}
	}

	public float getGondelMotorSpeedFactor(bool target = false) {
		return this.kreuzMotorController.getSpeedFactor(target);
	}

	public override bool isParked() {
		return this.enginesParked() && this.loweringController.isRaised;
	}
	
	/// <summary>
	/// Parked here means the main motor reports parked and the cross motor's current factor is
	/// zero.
	/// </summary>
	public bool enginesParked() { //no rotation at all
		return hauptMotorController.isParked() && kreuzMotorController.getSpeedFactor() == 0;
	}

	private void toggleRestraint() {
		if (this.isParked()) {
			this.restraintController.toggle();
		}
	}

	public void setRestraints(bool r) {
		
		// The toggle runs first and the state is read afterwards, so hints and people follow the
		// outcome rather than the request. When not parked nothing moves, and an open request gets
		// the park-and-lift hint.
		toggleRestraint();
		
		if (!r && !restraintsAreOpeningOrOpened()) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first_and_lift_groundplate", "Please park ride first and lift plate."));
			HintGUI.getInstance().showObjectHints("parkButton");
			HintGUI.getInstance().showObjectHints("liftButton");
		}
		// Closing or closed starts showing people; any other restraint state reports the ride as
		// opened.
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

	public void park() {
		if (movementAllowed()) {
			hauptMotorController.activateParkMode();
			kreuzMotorController.setSpeedFactor(0);
		}
	}
	
	/// <summary>
	/// Requires restraints not fully open and the plate lowered, so park() and both speed setters
	/// do nothing otherwise.
	/// </summary>
	public bool movementAllowed() {
		return !restraintController.isOpened() && loweringController.isLowered;
	}

	private void toogleLowering() {
		if (this.restraintController.isClosed() && this.enginesParked()) {
			this.loweringController.toggle();
		}
	}

	public void setLowering(bool m) {
		
		this.toogleLowering();
		// Read after the toggle attempt, so a request whose matching motion didn't start shows the
		// hint.
		bool isRaising = isLoweringGoingUp();
		bool isLowering = isLoweringGoingDown();

		if (m && !isLowering) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("close_restraints_before_lowering", "Please close restraints first, before using the lowering."));
			HintGUI.getInstance().showObjectHints("restraintToggle");
		}
		if (!m && !isRaising) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_engines_before_lowering", "Please park engines, before raising the plate."));
			HintGUI.getInstance().showObjectHints("parkButton");
		}
	}

	public bool isLoweringGoingUp() {
		return this.loweringController.isRaising;
	}

	public bool isLoweringGoingDown() {
		return this.loweringController.isLowering;
	}
	
	public bool isLoweringDown() {
		return this.loweringController.isLowered;
	}
	
	public bool isLoweringGoingDownOrDown() {
		return this.isLoweringGoingDown() || this.isLoweringDown();
	}

	public bool isLoweringSafeUp() {
		return this.loweringController.isRaised;
	}
	
	public override bool isInInitialState() { //or boarding ready
		return this.isParked() && this.restraintController.isOpened();
	}
}

/*
 * Holds the ride's two motors, lift and restraints and gates them on each other. Motors and lift
 * only take commands while the restraints are not fully open, and the restraints only move while
 * the ride is parked.
 */
using UnityEngine;

public class TriangleRideController : BasicRideController {
	public SmoothMotorController dreherMotorController;
	public RotationMotorController kreuzMotorController;
	public AngleLiftController liftController;
	public MovingRestraintController restraintController;

	/// <summary>
	/// Both motor speeds must be exactly 0, so a motor that is still slowing down keeps this false.
	/// </summary>
	public override bool isParked ()
	{
		return dreherMotorController.getSpeed() == 0f && kreuzMotorController.getSpeed() == 0f && liftController.isParked ();
	}


	public override bool isInInitialState ()
	{
		return isParked() && restraintController.isOpened ();
	}

	private void toggleRestraint() {
		if (isParked()) {
			restraintController.toggle();
		}
	}

	/// <summary>
	/// The argument r does not choose the direction; when parked, the restraint simply toggles. r
	/// only decides the hint, which appears when opening was asked for but the restraints are
	/// neither opening nor open, as happens when the ride is not parked. People are then shown or
	/// released according to the resulting state.
	/// </summary>
	public void setRestraints(bool r) {
		toggleRestraint ();

		if (!r && !restraintsAreOpeningOrOpened()) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first", "Please park ride first."), 4f);
			HintGUI.getInstance().showObjectHints("parkButton");
		}


		if (restraintsAreClosingOrClosed()) {
			PeopleController.Instance.startShowingPeople(0f,1f);
		} else {
			PeopleController.Instance.rideGotOpened();
		}
	}

	public bool restraintsAreClosingOrClosed() {
		return restraintController.isClosing () || restraintController.isClosed ();
	}

	public bool restraintsAreOpeningOrOpened() {
		return restraintController.isOpening() || restraintController.isOpened();
	}

	public void park() {
		if (movementAllowed ()) {
			Debug.Log("park");
			dreherMotorController.setSpeedFactor(0f);
			kreuzMotorController.setSpeedFactor(0f);
			liftController.park();
		}
	}

	/// <summary>
	/// Any state except fully opened allows movement, including opening and closing.
	/// </summary>
	public bool movementAllowed() {
		return !restraintController.isOpened ();
	}

	/// <summary>
	/// Returns the applied value, or 0 when the change is refused.
	/// </summary>
	public float setDreherSpeedFactor(float val) {
		if (movementAllowed ()) {
			dreherMotorController.setSpeedFactor (val);
			return val;
		} else {
			return 0f;
		}
	}

	public float getDreherSpeedFactor() {
		return dreherMotorController.getSpeedFactor (true);
	}

	public float setKreuzSpeedFactor(float val) {
		if (movementAllowed ()) {
			kreuzMotorController.setSpeedFactor (val);
			return val;
		} else {
			return 0f;
		}
	}

	public float getKreuzSpeedFactor() {
		return kreuzMotorController.getSpeedFactor (true);
	}


	public void setLiftFactor(float val) {
		if (movementAllowed ()) {
			liftController.targetAngleFactor = val;
		}
	}

	public float getLiftFactor() {
		return liftController.targetAngleFactor;
	}
}

/*
 * Wraps the main motor, the adjustable hub and the restraints, and enforces the ride's rules.
 * Motors accept new factors only while the restraints are not fully open. Restraints toggle only
 * when the ride is parked. A hub factor above 0.5 requires the main motor to run at 0.8 or more.
 * Parked means the motor speed is exactly zero and the hub is safe and down. Awake looks up the
 * restraint and hub controllers in the scene when they are unassigned; the motor controller has no
 * such lookup.
 */
using UnityEngine;

public class MythicalBirdRideController : BasicRideController
{
	public SmoothMotorController dreherMotorController;
	public MovingRestraintController restraintController;
	public AdjustableHubController hubController;

	void Start()
	{
		base.Start();
	}

	void Awake()
	{
		if(restraintController == null) {
			restraintController = (MovingRestraintController) FindObjectOfType(typeof(MovingRestraintController));
		}
		if(hubController == null) {
			hubController = (AdjustableHubController) FindObjectOfType(typeof(AdjustableHubController));
		}
	}

	public bool hubIsParked() {
		return hubController.isSafe() && hubController.isDown();
	}

	public override bool isParked ()
	{
		return dreherMotorController.getSpeed() == 0f && hubIsParked();
	}

	public override bool isInInitialState ()
	{
		return isParked() && restraintController.isOpened();
	}

	private void toggleRestraint() {
		if(isParked()) {
			restraintController.toggle();
		} 
	}

    /// <summary>
    /// r only selects the hint. If opening was requested and the restraints are still not opening
    /// or opened after the toggle attempt, the ride wasn't parked, so the player is pointed to the
    /// park button.
    /// </summary>
    public void setRestraints(bool r) {
        toggleRestraint();
		if(!r && !restraintsAreOpeningOrOpened()) {
			HintGUI.getInstance().showTextHint(Localization.Instance.s ("park_ride_first","Please park ride first."), 4f);
			HintGUI.getInstance().showObjectHints("parkButton");
		}
		if(restraintsAreClosingOrClosed()) {
			PeopleController.Instance.startShowingPeople(0f, 1f);
		}else
			PeopleController.Instance.rideGotOpened();
    }

	public bool restraintsAreClosingOrClosed() {
		return restraintController.isClosing() || restraintController.isClosed();
	}

	public bool restraintsAreOpeningOrOpened() {
		return restraintController.isOpening() || restraintController.isOpened();
	}

	public void park() {
		if(movementAllowed()) {
			dreherMotorController.setSpeedFactor(0f);
			hubController.setHubFactor(0f);
		}
	}

	/// <summary>
	/// Only the fully opened state blocks movement; opening and closing still allow motor changes.
	/// </summary>
	public bool movementAllowed() {
		return  ! restraintController.isOpened();
	}


	public void setDreherSpeedFactor(float val) {
		if(movementAllowed()) {
			float factor = val;
			// A hub factor above 0.5 raises the main motor to at least 0.8. For example, a request
			// of 0.3 with the hub at 0.6 sets 0.8.
			if(getHubFactor()>0.5f) {
				factor = Mathf.Max(0.8f,val);
			}
			dreherMotorController.setSpeedFactor(factor);
		}
	}

	public float getDreherSpeedFactor() {
		return dreherMotorController.getSpeedFactor(true);
	}

	public void setHubFactor(float val) {
		if(movementAllowed()) {
			// A hub request of 0.7 while the motor factor is 0.6 shows the hint and caps the hub
			// at 0.5.
			if(val > 0.5f && dreherMotorController.getSpeedFactor(false) < 0.8) {
				HintGUI.getInstance().showTextHint(Localization.Instance.s("engine_has_to_run_80_percent_at_least","The main engine must be running at least 80% before the lift can be operated."),4f);
				val = 0.5f;
			}
			hubController.setHubFactor(val);
		}
	}

	public float getHubFactor() {
		return hubController.getHubFactor(true);
	}
}

/*
 * Checks operator actions against the state of the arm, the gondola brake and the restraints. The
 * ride counts as parked only when the arm is stopped, arm and gondola are at the bottom and the
 * brake is on. Restraints toggle only while parked, and speed changes or brake release are refused
 * while the restraints are fully open.
 */
using UnityEngine;

public class TopSpinRideController : BasicRideController {

	public ArmController armController;
	public ParticleEmitter[] waterFountains;
	public MovingRestraintController restraintController;
	public GondelController gondelController;
	
	void Awake ()
	{
		deactivateWaterFountains();
		// The ride starts braked, so isParked and isInInitialState become true once the arm and
		// gondola rest at the bottom.
		gondelController.activateBreak ();
	}

	public override bool isParked ()
	{
		return readyForParking() && gondelController.isBreakActive();
	}

	public bool readyForParking ()
	{
		return armController.getSpeed() == 0 && armController.isAtBottom() && gondelController.isAtBottom();
	}

	public void park ()
	{
		armController.activateParkMode ();
	}


	private void toggleRestraint () {
		if (isParked())
			restraintController.toggle();
	}

	public void setRestraints (bool r)
	{
		// Toggles only when parked, whatever r is; r only decides whether the hint below is shown.
		toggleRestraint ();

		// When r is false and, after the toggle attempt, the restraints are neither opening nor
		// opened, the park-and-brake hint is shown.
		if (!r && !restraintsAreOpeningOrOpened())
		{
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first_and_activate_break", "Please park ride first and activate brake."), 4f);
			HintGUI.getInstance().showObjectHints ("parkButton");
		}

		//people shows up to interest at the start of the ride
		if (restraintsAreClosingOrClosed()) {
			PeopleController.Instance.startShowingPeople(0f, 1f);
		} else {
			PeopleController.Instance.rideGotOpened();
		}
	}

	
	public bool restraintsAreClosingOrClosed() {
		return restraintController.isClosing() || restraintController.isClosed();
	}
	
	public bool restraintsAreOpeningOrOpened() {
		return restraintController.isOpening() || restraintController.isOpened();
	}

	public bool movementAllowed() {
		// True while the restraints are closing, closed or opening; only the fully opened state
		// blocks setSpeed and deactivateBreak.
		return !(restraintController.isOpened());
	}

	public void setSpeed (float newSpeedFactor)
	{
		if (movementAllowed())
			armController.setSpeedFactor(newSpeedFactor);
	}

	public float getSpeedFactor (bool target)
	{
		return armController.getSpeedFactor (target);
	}

	public void activateTemporaryStop ()
	{
		armController.activateTemporaryStop();
	}
	public void deactivateTemporaryStop ()
	{
		armController.deactivateTemporaryStop();
	}

	public void activateBreak () {
		gondelController.activateBreak();
	}

	public void deactivateBreak() {
		if (movementAllowed()) {
			gondelController.deactivateBreak();
		} else {
			HintGUI.getInstance().showTextHint(Localization.Instance.s("close_restraints_before_brake","Please close restraints first, before deactivating brake."), 4f);
			HintGUI.getInstance().showObjectHints ("restraintToggle");
		}
	}

	public bool isGondelBreakActivated() {
		return gondelController.isBreakActive();
	}

	public void activateWaterFountains() {
		foreach (ParticleEmitter fountain in waterFountains) {
			fountain.emit = true;
		}
	}
	public void deactivateWaterFountains() {
		foreach (ParticleEmitter fountain in waterFountains) {
			fountain.emit= false;
		}
	}

	public override bool isInInitialState ()
	{
		return isParked ();
	}
	
}

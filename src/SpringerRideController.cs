/*
 * Coordinates the rotation motor, the hub and the restraints, and enforces the interlocks between
 * them. Motor speed, hub height and parking take effect only while the restraints are fully
 * closed. The restraints toggle only when the motor speed is exactly zero and the hub reports safe
 * and down. Each customUpdate turns the doRaiseHub flag set by the GUI into a hub target of 1 or
 * 0. Restraint changes also tell PeopleController whether to show riders or treat the ride as
 * opened.
 */
using UnityEngine;

public class SpringerRideController : BasicRideController
{
	public ParkableMotorController dreherMotorController;

	public ComplexMovingRestraintController restraintController;

	public AdjustableHubController hubController;

	private bool doRaiseHub = false;

	void Start()
	{
		base.Start ();
	}

	void Awake()
	{
		// Uses the first instance found in the scene when none is assigned in the inspector; Awake
		// runs before any Update, so the references are ready in time.
		if(restraintController == null)
			restraintController = FindObjectOfType(typeof(ComplexMovingRestraintController)) as ComplexMovingRestraintController;

		if(hubController == null)
			hubController = FindObjectOfType(typeof(AdjustableHubController)) as AdjustableHubController;
	}

	public bool hubIsParked()
	{
		return hubController.isSafe() && hubController.isDown ();
	}

	public override bool isParked ()
	{
		Debug.Log (dreherMotorController.getSpeed ()+" "+hubIsParked());
		// The speed is compared exactly with zero, so a motor still slowing at 0.001 does not
		// count as parked.
		return dreherMotorController.getSpeed() == 0.0f && hubIsParked();
	}

	public override bool isInInitialState ()
	{
		return isParked () && restraintController.isOpened ();
	}

	private void toggleRestraint(){
		if(isParked())
			restraintController.toggle ();
	}

	/// <summary>
	/// r is used only to decide whether to show the hint; toggleRestraint flips the restraint
	/// whenever the ride is parked.
	/// </summary>
	public void setRestraints(bool r){
		toggleRestraint ();
		// Example: the ride is moving and the user asks to open (r false). The toggle is refused
		// and the restraints stay closed, so the park hint and the park-button highlight are
		// shown.
		if(!r && !restraintsAreOpeningOrOpened ()){
			HintGUI.getInstance().showTextHint(Localization.Instance.s ("park_ride_first", "Please park ride first."), 4.0f);
			HintGUI.getInstance().showObjectHints("parkButton");
		}

		// Closing counts as closed here, so riders are shown as soon as the restraints start to
		// close.
		if(restraintsAreClosingOrClosed ())
			PeopleController.Instance.startShowingPeople();
		else
			PeopleController.Instance.rideGotOpened();
	}

	public bool restraintsAreClosingOrClosed()
	{
		return restraintController.isClosing() || restraintController.isClosed();
	}

	public bool restraintsAreOpeningOrOpened()
	{
		return restraintController.isOpening() || restraintController.isOpened();
	}

	public void park()
	{
		if(movementAllowed())
		{
			dreherMotorController.activateParkMode ();
			hubController.setHubFactor(0.0f);
		}
	}

	public bool movementAllowed()
	{
		return restraintController.isClosed ();
	}

	public void setDreherSpeedFactor(float val)
	{
		if(movementAllowed())
			dreherMotorController.setSpeedFactor(val);
	}

	public float getDreherSpeedFactor()
	{
		return dreherMotorController.getSpeedFactor (true);
	}

	public void raiseHub()
	{
		doRaiseHub = true;
	}

	public void stopRaiseHub()
	{
		doRaiseHub = false;
	}

	/// <summary>
	/// The hub target is always 0 or 1, depending on doRaiseHub, so releasing the button sends the
	/// hub back down; setHubFactor drops the value unless the restraints are closed.
	/// </summary>
	protected override void customUpdate ()
	{
		base.customUpdate ();
		float target = hubController.getHubFactor (false);
		if (doRaiseHub)
			target = 1.0f;
		else
			target = 0.0f;
		target = Mathf.Clamp(target, 0.0f, 1.0f);
		setHubFactor (target);
	}

	public void setHubFactor(float val)
	{
		if(movementAllowed())
			hubController.setHubFactor(val);
	}

	public float getHubFactor()
	{
		return hubController.getHubFactor (false);
	}
}

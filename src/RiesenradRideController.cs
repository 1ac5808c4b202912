/*
 * Forwards speed and temporary stop commands to its single arm motor, and reports itself as
 * parked, in its initial state and allowed to move in every case. Activating the temporary stop
 * also asks the QueuePeopleController found at Start to seat the next queued person.
 */
using UnityEngine;

public class RiesenradRideController : BasicRideController
{
	public enum RIDE_OBJECT_GROUPS { INNERCIRCLE, OUTSIDECIRCLE }
	public ArmController hauptMotorController;

	public QueuePeopleController peopleController;

	void Start()
	{
		base.Start ();
		// This replaces any reference that was assigned in the inspector.
		peopleController = FindObjectOfType(typeof(QueuePeopleController)) as QueuePeopleController;
	}

	public void setHauptMotorSpeedFactor(float val)
	{
		if(movementAllowed())
			hauptMotorController.setSpeedFactor(val);
	}

	public void activateTemporaryStop()
	{
		hauptMotorController.activateTemporaryStop();
		peopleController.putFirstPersonOfQueueInGondola();
	}

	public void deactivateTemporaryStop()
	{
		hauptMotorController.deactivateTemporaryStop();
	}

	public float getHauptMotorSpeedFactor(bool target = false)
	{
		return hauptMotorController.getSpeedFactor (target);
	}

	public override bool isParked ()
	{
		return true;
	}

	public bool movementAllowed()
	{
		return true;
	}

	public override bool isInInitialState ()
	{
		return true;
	}
}

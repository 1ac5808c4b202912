/*
 * Runs the tornado ride. The dreher motor and every kreuz motor move only while the restraints are
 * not open. The restraints toggle only when both speeds read exactly zero, and restraint changes
 * either show guests or report the ride as opened.
 */
using UnityEngine;

public class TornadoRideController : BasicRideController {
	//exports
	public SmoothMotorController dreherMotorController;
	public RotationMotorController[] kreuzMotorControllers;
	public MovingRestraintController restraintController;
	
	void Start () {
		base.Start();
	}
	
	public override bool isParked ()
	{
		// Both speeds must be exactly zero. getKreuzeSpeed reads only the first kreuz motor.
		return dreherMotorController.getSpeed() == 0 && getKreuzeSpeed() == 0;
	}

	public override bool isInInitialState ()
	{
		return isParked() && restraintController.isOpened();
	}

	#region Control
	private void toggleRestraint(){
		if(isParked()) {
			restraintController.toggle();
		}
	}
	public void setRestraints(bool r){
		toggleRestraint();
		// Reaching this with r false means opening was requested but refused, because the ride was
		// not parked.
		if(!r && !restraintsAreOpeningOrOpened()){
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first", "Please park ride first."), 4);
			HintGUI.getInstance().showObjectHints("parkButton");
		}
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
			dreherMotorController.setSpeedFactor(0);
			setKreuzeSpeed(0);
		}
	}
	
	public bool movementAllowed () {
		return !restraintController.isOpened();
	}
	
	public void setDreherSpeedFactor(float val){
		if(movementAllowed()) dreherMotorController.setSpeedFactor(val);
	}
	
	public float getDreherSpeedFactor(bool target=false){
		return dreherMotorController.getSpeedFactor(target);
	}
	
	public void setKreuzeSpeed(float val){
		if(movementAllowed()) {
			// The kreuz motors follow the dreher's direction. With val 0.6 and a dreher factor of
			// -0.3, each motor gets -0.6. Unity's Mathf.Sign returns 1 for zero, so a stopped
			// dreher keeps val positive.
			val *= Mathf.Sign(getDreherSpeedFactor());
			foreach (RotationMotorController motor in kreuzMotorControllers)
			{
				motor.setSpeedFactor(val);
			}
		}
	}
	public float getKreuzeSpeed(bool target=false){return kreuzMotorControllers[0].getSpeedFactor(target);}
	

	#endregion
}

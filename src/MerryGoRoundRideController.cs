/*
 * Holds the merry-go-round's rules: one parkable motor and a VirtualRestraintController. The motor
 * accepts speeds only while the restraints are not fully open, and the restraints toggle only when
 * the motor speed is exactly 0. Parking sets the factor to 0, and showing or clearing riders
 * follows the restraint state as on the machine ride.
 */
using UnityEngine;

public class MerryGoRoundRideController : BasicRideController {
	public ParkableMotorController dreherMotorController;
	public VirtualRestraintController restraintController;

	private void Start () {
		// Unity calls this Start, which forwards to BasicRideController's.
		base.Start();
	}
	
	private void Awake() {
		// An assigned restraint controller is kept; otherwise the first VirtualRestraintController
		// in the scene is used.
		if(restraintController == null){
			restraintController = FindObjectOfType(typeof(VirtualRestraintController)) as VirtualRestraintController;
		}
		
	}
	
	public override bool isParked(){
		// Parked means the motor's speed is exactly 0.
		return dreherMotorController.getSpeed() == 0;
	}
	
	public override bool isInInitialState(){
		return isParked() && restraintController.isOpened();
	}
	
	void toggleRestraint (){
		if(isParked()){
			restraintController.toggle();
		}
	}
	
	public void setRestraints(bool r){
		// As on the machine ride, the restraint flips whatever r is; r only decides whether the
		// park hint can appear.
		toggleRestraint();
		
		if(!r && !restraintsAreOpeningOrOpened()){
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first","Please park ride first."),4);
			HintGUI.getInstance().showObjectHints("parkButton");
		}
		
		// Riders start showing once the restraint is closing or closed; otherwise the ride is
		// reported opened.
		if(restraintsAreClosingOrClosed()){
			PeopleController.Instance.startShowingPeople();
		} else {
			PeopleController.Instance.rideGotOpened();
		}
	}
	
	public bool restraintsAreClosingOrClosed(){
		return (restraintController.isClosing() || restraintController.isClosed());
	}
	
	public bool restraintsAreOpeningOrOpened(){
		return (restraintController.isOpening() || restraintController.isOpened());
	}
	
	
	public void park(){
		// Only the factor is set to 0; the motor slows down from there itself, and isParked
		// becomes true once its speed reaches 0.
		if(movementAllowed()){
			dreherMotorController.setSpeedFactor(0);
		}
	}
	
	public bool movementAllowed(){
		return !restraintController.isOpened();
	}
		
	public void setDreherSpeedFactor(float val){
		// No speed cap is applied here, unlike the machine's maxAllowedFactor.
		if(movementAllowed()){
			dreherMotorController.setSpeedFactor(val);		
		}
	}
	
	public float getDreherSpeedFactor(){
		return dreherMotorController.getSpeedFactor();
	}

}

/*
 * Holds the rules of the machine ride: three motors, a vertical main hub and two sets of
 * restraints. The GUIs call the setters each frame or on input, and each setter checks its
 * precondition and ignores the request when it is not met. Motors move only while the restraints
 * are not fully open, the restraints move only when the ride is parked, and the hub moves only
 * with the restraints closed and still and the traverse parked. setRestraints and setMainHub show
 * hints when a request is refused, and the GUIs query state afterwards to correct their toggles.
 * Dreher and gondel speeds are capped by maxAllowedFactor.
 */
using UnityEngine;

public class MachineRideController : BasicRideController {
	public RotationMotorController dreherMotorController;
	public ParkableMotorController traverseMotorController;
	public RotationMotorController gondelMotorController;
	
	public VerticalHubController mainHubController;
	
	public MovingRestraintController restraintController;
	public MovingRestraintController restraintControllerUnten;
	
	public bool hubIsParked(){
		return mainHubController.isSafe;
	}
	
	public override bool isParked(){
		// Parked requires both rotation motors at a speed of exactly 0, the traverse to report
		// parked, and the hub to be safe; a small leftover speed counts as not parked.
		return dreherMotorController.getSpeed() == 0 && traverseMotorController.isParked() && gondelMotorController.getSpeed() == 0 && hubIsParked();
	}
	
	public override bool isInInitialState(){
		// The initial state also needs the upper restraints open; restraintControllerUnten is not
		// checked.
		return isParked() && restraintController.isOpened();
	}
	
	/** - close and open the restraints 
	 *  - has only an effect when the ride is parked 
	 *  - starts/stops the showing of the people - **/
	
	void toggleRestraint (){
		if(isParked()){
			restraintController.toggle(); 
			restraintControllerUnten.toggle(); 
		}
	}
	
	/// <summary>
	/// The restraints are flipped by toggleRestraint whatever r is; r only decides whether a hint
	/// may appear.
	/// </summary>
	public void setRestraints(bool r){
		toggleRestraint();
		
		// The hint appears when opening was asked for but the restraints are neither opening nor
		// opened, which happens when the ride was not parked and the toggle was refused.
		if(!r && !restraintsAreOpeningOrOpened()){
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first","Please park ride first."),4);
			HintGUI.getInstance().showObjectHints("parkButton");
		}
		
		// Riders are shown as soon as closing starts; every other state reports the ride as
		// opened.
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
		// Parking needs restraints that are not fully open. The rotation motors get a factor of 0
		// and the traverse is put in park mode.
		if(movementAllowed()){
			dreherMotorController.setSpeedFactor(0);
			gondelMotorController.setSpeedFactor(0);
			traverseMotorController.activateParkMode();
		}
	}
	
	public bool movementAllowed(){
		return !restraintController.isOpened();
	}
	
	public float maxAllowedFactor(){
		// Example: a full slider of 1 with the hub down gives 1 × 0.2 = 0.2 for dreher and gondel;
		// the traverse is not capped this way.
		if (mainHubController.isUp){
			return 1f;
		} else {
			return 0.2f;
		}
	}
	
	/** Toggling  
	 *  
	 *  has only an effect under the following preconditions:
	 *  - restraints are closed and not moving
	 *  - dreharm is parked under the machine 
	 **/ 
	 
	void toogleMainHub(){
		// The hub toggles only when the upper restraints are fully closed (not open, closing or
		// opening) and the traverse is parked.
		if(!restraintController.isOpened() && !restraintController.isClosing() && ! restraintController.isOpening() && traverseMotorController.isParked()){
			mainHubController.toggle();
		}
	}
	
	/// <summary>
	/// After the toggle attempt, m picks the check: up was asked for but the hub is not going up,
	/// which shows the restraint hint, or down was asked for but the hub is not going down, which
	/// shows the traverse hint.
	/// </summary>
	public void setMainHub(bool m){
		toogleMainHub();
		bool isGoingUp = isMainHubGoingUp();
		bool isGoingDown = isMainHubGoingDown();
		if(m && !isGoingUp){
			HintGUI.getInstance().showTextHint(Localization.Instance.s("close_restraints_before_mainlift","Please close restraints first, before using the main lift."),4);
			HintGUI.getInstance().showObjectHints("restraintToggle");
		}
		
		if(!m && !isGoingDown){
			HintGUI.getInstance().showTextHint(Localization.Instance.s("park_traverse_before_mainlift","Please park the traverse engine, before using the lift."),4);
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

	public void setSpeedFactorOfGondel(float val){
		if(movementAllowed()){
			gondelMotorController.setSpeedFactor(val * maxAllowedFactor());
		}
	}
	
	public float getTargetSpeedOfGondel(bool target = true){
		return gondelMotorController.getSpeedFactor(target);		
	}
	
	public void setDreherSpeedFactor(float val){
		if(movementAllowed()){
			dreherMotorController.setSpeedFactor(val * maxAllowedFactor());		
		}
	}
	
	public float getDreherSpeedFactor(bool target = true){
		return dreherMotorController.getSpeedFactor(target);
	}
	
	public void setTraverseSpeedFactor(float val){
		// The traverse accepts a speed only while the hub is up, and the value is passed on
		// without the maxAllowedFactor cap.
		if(movementAllowed() && mainHubController.isUp){
			traverseMotorController.setSpeedFactor(val);
		}
	}
	
	public float getTraverseSpeedFactor(bool target = true){
		return traverseMotorController.getSpeedFactor(target);
	}
}

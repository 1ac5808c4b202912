/*
 * Drives the booster ride: one turner motor, a set of cross motors, a moving restraint, and the
 * hinge joints of every object tagged Gondel. GUIs call the setters each frame and on events. The
 * speed setters and park act only while the restraint is not fully opened, and the restraint
 * toggles only while every motor has stopped. customUpdate then stiffens or loosens the gondola
 * hinges and freezes or frees the crosses depending on whether the ride is parked.
 */
using UnityEngine;

public class BoosterRideController : BasicRideController {
    public ParkableMotorController dreherMotorController;
    public ParkableMotorController[] crossMotorControllers;

    public MovingRestraintController restraintController;

    private HingeJoint[] gondelHinges;

    void Awake () {
        // find gondels
        GameObject[] gondelObjects = GameObject.FindGameObjectsWithTag("Gondel");
        // Each tagged object needs a HingeJoint, since setGondelDamping writes to every entry of
        // this array.
        gondelHinges = new HingeJoint[gondelObjects.Length];
        for (int i = 0; i < gondelObjects.Length; i++) {
            gondelHinges[i] = gondelObjects[i].GetComponent<HingeJoint>();
        }
    }

    private void setGondelDamping(float val) {
        
        // JointSpring is a struct, so a fresh one with only the damper set replaces each hinge's
        // spring; its spring and target position stay at zero.
        JointSpring spring = new JointSpring();
        spring.damper = val; /* higher -> movement of gondel is "lazier" */

        foreach (HingeJoint hinge in gondelHinges) {
            hinge.spring = spring;
        }

    }

    private void setFreezeKreuze(bool val) {
        foreach (ParkableMotorController kreuz in crossMotorControllers) {
            kreuz.setFreezeRotation(val);
        }
    }

    protected override void customUpdate () {
        // Parked gives damping 1 and frozen crosses; moving gives 0.01 and free crosses. When
        // neither holds, nothing changes and the previous settings remain, for example with turner
        // speed 0 and cross target 0 while a cross is still at 0.3 and slowing. Only the first
        // cross motor's target is checked, so the array must not be empty.
        if (isParked()) {
            setGondelDamping(1f);
            setFreezeKreuze(true);
        } else if (crossMotorControllers[0].getTargetSpeed() != 0f
                   || dreherMotorController.getSpeed() != 0f) {
            setGondelDamping(0.01f);
            setFreezeKreuze(false);
        }
    }

    public bool crossesParked () {
        // The foreach casts each element to GondelMotorController, so any other
        // ParkableMotorController type would throw here. An empty array counts as parked.
        foreach (GondelMotorController crossMotorController in crossMotorControllers) {
            if (crossMotorController.getSpeed() != 0f) {
                return false;
            }
        }
        return true;
    }

    public override bool isParked () {
        // Uses exact float comparison, so the ride counts as parked only once every speed reads
        // exactly zero.
        return dreherMotorController.getSpeed() == 0f && crossesParked();
    }

    public override bool isInInitialState() {
        return isParked() && restraintController.isOpened();
    }

    private void toggleRestraint() {
        if (isParked()) {
            restraintController.toggle();
        }
    }

    public void setRestraints(bool r) {
        // The restraint is toggled, not set to r; r only decides whether the hint is shown.
        toggleRestraint();

        // Reached when opening was requested but toggleRestraint refused because a motor is still
        // turning.
        if (!r && !restraintsAreOpeningOrOpened()) {
            HintGUI.getInstance().showTextHint(Localization.Instance.s("stop_all_engines", "Please stop all engines first."), 4);
            HintGUI.getInstance().showObjectHints("parkButton");
        }
        
        // Start PeopleController
        if (restraintsAreClosingOrClosed()) { // Starting ride
            PeopleController.Instance.startShowingPeople(0f, 1f);
        } else { // Ending ride
            PeopleController.Instance.rideGotOpened();
        }
    }

    public bool restraintsAreClosingOrClosed() {
        return restraintController.isClosing() || restraintController.isClosed();
    }

    public bool restraintsAreOpeningOrOpened() {
        return restraintController.isOpening() || restraintController.isOpened();
    }

    public void park() {
        // park starts park mode only while movement is allowed; parkCrosses itself has no such
        // check.
        if (movementAllowed()) {
            dreherMotorController.activateParkMode();
            parkCrosses();
        }
    }

    public void parkCrosses () {
        foreach (GondelMotorController crossMotorController in crossMotorControllers) {
            crossMotorController.activateParkMode();
        }
    }

    public bool movementAllowed() {
        // Movement is blocked only in the fully opened state, so speeds can still be set while the
        // restraint is closing or opening.
        return !restraintController.isOpened();
    }

    public void setSpeedFactorOfKreuze(float val) {
        if (movementAllowed()) {
            foreach (GondelMotorController crossMotorController in crossMotorControllers) {
                // All crosses get the same negated factor, so a slider value of 0.5 becomes -0.5
                // on every cross motor.
                crossMotorController.setSpeedFactor(-val);
            }
        }
    }

    public float getSpeedOfKreuze(bool target = true) {
        // Reads the first cross only, relying on every cross having been given the same factor.
        return crossMotorControllers[0].getSpeedFactor(target);
    }

    public void setDreherSpeedFactor(float val) {
        if (movementAllowed()) {
            dreherMotorController.setSpeedFactor(val);
        }
    }

    public float getDreherSpeedFactor(bool target = true) {
        return dreherMotorController.getSpeedFactor(target);
    }
}

/*
 * Runs the pirate boat: a SinRotationController swings the boat toward a target angle factor, and
 * a VirtualRestraintController holds the restraint state. Motor targets change only while
 * restraints are not fully open, and restraints toggle only while the motor reports parked.
 * Closing the restraints therefore comes before any swing, and parking before opening them again.
 * Refused opens show a hint and point at the park button.
 */
using UnityEngine;

public class PirateBoatController : BasicRideController
{
    public enum RIDE_OBJECT_GROUPS { GONDEL, STAGE, BACK }

    public SinRotationController hauptMotorController;
    public VirtualRestraintController restraintController;


    public void setHauptMotorSpeedFactor(float val)
    {
        // While restraints are fully open, requests are dropped silently, so the boat keeps its
        // previous target.
        if (movementAllowed())
        {
            hauptMotorController.setTargetAngleFactor(val);
        }
    }

    public float getHauptMotorSpeedFactor(bool target = false)
    {
        return hauptMotorController.getAngleFactor(target);
    }

    public override bool isParked()
    {
        return hauptMotorController.isParked();
    }

    private void toggleRestraint()
    {
        if (isParked())
        {
            restraintController.toggle();
        }
    }

    public void setRestraints(bool r)
    {
        toggleRestraint();
        // A refused open means the boat is still moving, so the hint asks for parking and
        // highlights the object named parkButton.
        if (!r && !restraintsAreOpeningOrOpened())
        {
            HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first", "Please park ride first."), 4.0f);
            HintGUI.getInstance().showObjectHints("parkButton");
        }

        if (restraintsAreClosingOrClosed())
        {
            PeopleController.Instance.startShowingPeople(0.0f, 1.0f);
        }
        else
        {
            PeopleController.Instance.rideGotOpened();
        }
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
        if (movementAllowed())
        {
            // Parking only sets the target to 0. isParked turns true once the motor controller
            // reports it has arrived.
            hauptMotorController.setTargetAngleFactor(0.0f);
        }
    }

    public bool movementAllowed()
    {
        return !restraintController.isOpened();
    }

    public override bool isInInitialState()
    {
        return isParked() && restraintController.isOpened();
    }
}

/*
 * Controls the disco ride: a sine-rotation main motor driven by a target angle factor, a parkable
 * gondola motor, and the moving restraints. Motor commands and parking are accepted only while the
 * restraints are not fully opened. The restraints toggle only when both motors report parked. Each
 * restraint request updates the PeopleController.
 */
using System;
using UnityEngine;

public class DiscoRideController : BasicRideController
{

    
    public SinRotationController hauptMotorController;
    public ParkableMotorController gondelMotorController;
    public MovingRestraintController restraintController;

    /// <summary>
    /// Each reference left empty in the inspector is resolved from a named or tagged scene object.
    /// </summary>
    void Awake()
    { 
        if (hauptMotorController == null)
        {
            hauptMotorController = GameObject.Find("Arm").GetComponent<SinRotationController>();
        }

        if (gondelMotorController == null)
        {
            gondelMotorController = GameObject.FindGameObjectWithTag("Gondel").GetComponent<ParkableMotorController>();
        }

        if (restraintController == null)
        {
            restraintController = GameObject.Find("Gondeln").GetComponent<MovingRestraintController>();
        }
    }

    public void setHauptMotorSpeedFactor(float val)
    {
        if (movementAllowed())
        {
            hauptMotorController.setTargetAngleFactor(val);
        }
    }

    public float getHauptMotorSpeedFactor(Boolean target = false)
    {
        return hauptMotorController.getAngleFactor(target);
    }

    public void setGondelMotorSpeedFactor(float val)
    {
        if (movementAllowed())
        {
            gondelMotorController.setSpeedFactor(val);
        }
    }

    public float getGondelMotorSpeedFactor(Boolean target = false)
    {
        return gondelMotorController.getSpeedFactor(target);
    }


    public override bool isParked()
    {
        return (hauptMotorController.isParked() && gondelMotorController.isParked());
    }


    private void toggleRestraint()
    {
        if (isParked())
        {
            restraintController.toggle();
        }
    }

    /// <summary>
    /// r only selects whether the hint is shown; whether anything toggles depends on isParked.
    /// Example: gondola still turning and r false. Nothing toggles and the restraints stay closed,
    /// so the park text and the parkButton hint appear.
    /// </summary>
    public void setRestraints(Boolean r)
    {
        toggleRestraint();
        if (!r && !restraintsAreOpeningOrOpened() )
        {
            HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first", "Please park ride first."), 4.0f);
            HintGUI.getInstance().showObjectHints("parkButton");
        }
        if (restraintsAreClosingOrClosed())
        {
            PeopleController.Instance.startShowingPeople();
        }
        else
        {
            PeopleController.Instance.rideGotOpened();
        }
    }

    public Boolean restraintsAreClosingOrClosed()
    {
        return restraintController.isClosing() || restraintController.isClosed();
    }

    public Boolean restraintsAreOpeningOrOpened()
    {
        return restraintController.isOpening() || restraintController.isOpened();
    }

    public void park()
    {
        if (movementAllowed())
        {
            // The main motor is parked by setting its target angle factor to 0, and the gondola by
            // its park mode.
            hauptMotorController.setTargetAngleFactor(0f);
            gondelMotorController.activateParkMode();
        }
    }

    public Boolean movementAllowed()
    {
        return !restraintController.isOpened();
    }



    public override Boolean isInInitialState()
    {
        // Initial state means both motors parked and the restraints fully opened.
        return isParked() && restraintController.isOpened();
    }
}

/*
 * Coordinates the circus ride's three parkable motors with its moving restraints. Motors accept
 * speed and park commands only while the restraints are not fully opened. The restraints toggle
 * only once every motor reports parked. After each restraint request, setRestraints tells the
 * PeopleController whether the restraints are now closing or closed, or otherwise.
 */
using System;
using UnityEngine;

public class CircusRideController : BasicRideController
{
    public MovingRestraintController restraintController;
    public ParkableMotorController gondelArmMotorController;
    public ParkableMotorController gondelMotorController;
    public ParkableMotorController armMotorController;


    void Start()
    {
        base.Start();
    }

    void Awake()
    {
        // Falls back to the first MovingRestraintController in the scene when none is assigned in
        // the inspector.
        if (restraintController == null)
        {
            restraintController = FindObjectOfType(typeof(MovingRestraintController)) as MovingRestraintController;
        }
    }

    public override bool isParked()
    {
        return (gondelArmMotorController.isParked() && gondelMotorController.isParked() && armMotorController.isParked());
    }

    public override bool isInInitialState()
    {
        // The initial state is every motor parked with the restraints fully opened.
        return isParked() && restraintController.isOpened();
    }

    private void toggleRestraint()
    {
        if (isParked())
        {
            restraintController.toggle();
        }
    }

    /// <summary>
    /// The toggle direction comes from the restraint controller's own state, and r only decides
    /// whether the hint appears. Example: ride running and r false. Nothing toggles and the
    /// restraints stay closed, so the "park first" text and the park button hint are shown, and
    /// startShowingPeople runs again.
    /// </summary>
    public void setRestraints(Boolean r)
    {
        toggleRestraint();
        if (!r && !restraintsAreOpeningOrOpened())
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
            gondelArmMotorController.activateParkMode();
            armMotorController.activateParkMode();
            gondelMotorController.activateParkMode();
        }
    }

    public Boolean movementAllowed()
    {
        // Restraints that are opening, closing or closed still allow movement; only the fully
        // opened state blocks it.
        return !restraintController.isOpened();
    }

    public void setGondelMotorSpeed(float val)
    {
        if (movementAllowed())
        {
            gondelMotorController.setSpeedFactor(val);
        }
    }

    public float getGondelMotorSpeed(Boolean target = true)
    {
        return gondelMotorController.getSpeedFactor(target);
    }

    public void setArmMotorSpeed(float val)
    {
        if (movementAllowed())
        {
            armMotorController.setSpeedFactor(val);
        }
    }

    public float getArmMotorSpeed(Boolean target = true)
    {
        return armMotorController.getSpeedFactor(target);
    }

    public void setGondelArmMotorSpeed(float val)
    {
        if (movementAllowed())
        {
            gondelArmMotorController.setSpeedFactor(val);
        }
    }

    public float getGondelArmMotorSpeed(Boolean target = true)
    {
        return gondelArmMotorController.getSpeedFactor(target);
    }
}

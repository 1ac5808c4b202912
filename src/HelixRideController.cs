/*
 * Holds the Helix ride's rotation motor, gondola motors, restraints and hub, and enforces the
 * ride's rules. Speed and hub changes only take effect while the restraints are not fully open.
 * The restraints only toggle once both motors stand still and the hub is down and safe.
 * setRestraints also shows a park hint when opening is refused, and informs PeopleController.
 */
using System;
using UnityEngine;

public class HelixRideController : BasicRideController
{
    public ParkableMotorController dreherMotorController;
    public ParkableMotorController[] gondelMotorControllers;
    public MovingRestraintController restraintController;
    public AdjustableHubController hubController;

    // Use this for initialization
    void Start ()
    {
        base.Start();
    }

    /// <summary>
    /// Restraint and hub controllers fall back to a scene search when unassigned. The motor
    /// controllers have no fallback and must be assigned.
    /// </summary>
    void Awake ()
    {
        if (restraintController == null)
        {
            restraintController = FindObjectOfType(typeof(MovingRestraintController)) as MovingRestraintController;     
        }
        if (hubController == null)
        {
            hubController = FindObjectOfType(typeof(AdjustableHubController)) as AdjustableHubController;
        }
    }

    public bool hubIsParked()
    {
        return this.hubController.isSafe() && this.hubController.isDown();
    }

    /// <summary>
    /// Only the first gondola motor is checked, and setSpeedFactorOfGondel gives all gondola motors
    /// the same factor. The array needs at least one element.
    /// </summary>
    public override bool isParked()
    {
        return dreherMotorController.getSpeed() == 0 && gondelMotorControllers[0].getSpeed() == 0 && this.hubIsParked();
    }

    public override bool isInInitialState()
    {
        return this.isParked() && restraintController.isOpened();
    }

    private void toggleRestraint()
    {
        if (isParked())
        {
            restraintController.toggle();
        }       
    }

    /// <summary>
    /// r is the state the toggle asks for, but it is not passed on. toggleRestraint flips whatever
    /// state the restraint controller holds, and r only decides whether to show the hint. For
    /// example, switching the toggle off while the ride moves leaves the restraints closed, so the
    /// park hint appears.
    /// </summary>
    public void setRestraints(Boolean r)
    {
        this.toggleRestraint();

        if (!r && !restraintsAreOpeningOrOpened())
        {
            // was closed but is still closed -> is not parked -> "parken sie erstmal"
            
             HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first", "Please park ride first."), 4.0f);
             HintGUI.getInstance().showObjectHints("parkButton");         
        }
        
        // People are shown when the restraints end up closing or closed, and released otherwise,
        // whether or not the toggle took effect.
        if (restraintsAreClosingOrClosed())
        {
            PeopleController.Instance.startShowingPeople(0f, 1f);
        }
        else
        {
            PeopleController.Instance.rideGotOpened();
        }

    }

    public Boolean restraintsAreClosingOrClosed()
    {
        return this.restraintController.isClosing() || this.restraintController.isClosed();
    }

    public Boolean restraintsAreOpeningOrOpened()
    {
        return this.restraintController.isOpening() || this.restraintController.isOpened();
    }

    public void park()
    {
        if (movementAllowed())
        {     
            dreherMotorController.activateParkMode();
            parkGondelMotors();
            this.hubController.setHubFactor(0);
        }       
    }

    private void parkGondelMotors()
    {
        foreach (ParkableMotorController controller in this.gondelMotorControllers)
        {
            controller.activateParkMode();
        }
    }

    /// <summary>
    /// True in every restraint state except fully opened, including while opening.
    /// </summary>
    public Boolean movementAllowed()
    {
        return !(restraintController.isOpened()); // only closing or closed can move
    }

    public void setSpeedFactorOfGondel(float val)
    {
        if (movementAllowed())
        {
            foreach (ParkableMotorController controllerOfGondel in this.gondelMotorControllers)
            {
                controllerOfGondel.setSpeedFactor(val);
            } 
        }
    }

    /// <summary>
    /// Reads only the first gondola motor, and target is passed straight to getSpeedFactor.
    /// </summary>
    public float getTargetSpeedOfGondels(bool target = true)
    {
        return this.gondelMotorControllers[0].getSpeedFactor(target);
    }

    public void setDreherSpeedFactor(float val)
    {
        if (movementAllowed())
        {
            dreherMotorController.setSpeedFactor(val);
        }
    }

    public float getDreherSpeedFactor()
    {
        return dreherMotorController.getSpeedFactor();
    }

    public void setHubFactor(float val)
    {
        if (movementAllowed())
        {
            hubController.setHubFactor(val);
        }
    }

    public float getHubFactor()
    {
        return hubController.getHubFactor();
    }

}

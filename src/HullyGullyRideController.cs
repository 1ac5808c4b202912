/*
 * Controls the Hully Gully ride's rotation motor, gondola motor, restraints and hub. Motion
 * changes need restraints that are not fully open. Restraints toggle only when both motors stand
 * still and the hub is down and safe. Gondola speed requests are adjusted by a compensation
 * derived from the rotation motor, and getTargetSpeedOfGondels subtracts it again for the GUI.
 */
using System;
using UnityEngine;

public class HullyGullyRideController : BasicRideController {

    public ParkableMotorController dreherMotorController;
    public ParkableMotorController gondelMotorController;
    public MovingRestraintController restraintController;
    public AdjustableHubController hubController;

    // Use this for initialization
	void Start () {
        base.Start();
	}
	
	/// <summary>
	/// Restraint and hub controllers fall back to a scene search when unassigned. Both motor
	/// controllers must be assigned.
	/// </summary>
	void Awake () {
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


    public override bool isParked()
    {
        return dreherMotorController.getSpeed() == 0 && gondelMotorController.getSpeed() == 0 && this.hubIsParked();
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
    /// r is the requested toggle state, but toggleRestraint flips whatever state the restraint
    /// controller holds. r only decides whether to hint. For example, asking to open while a motor
    /// still turns leaves the restraints closed, so the park hint shows.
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
        
        // People are shown when the restraints end up closing or closed, and released otherwise.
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
            gondelMotorController.activateParkMode();
            this.hubController.setHubFactor(0);
        }
        
    }

    /// <summary>
    /// True in every restraint state except fully opened, including while opening.
    /// </summary>
    public Boolean movementAllowed()
    {
        return !(restraintController.isOpened()); // only closing or closed can move
    }

    /// <summary>
    /// Update calls this every frame, so the added compensation is recomputed each frame from the
    /// motors' current factors.
    /// </summary>
    public void setSpeedFactorOfGondel(float val)
    {
        if (movementAllowed())
        {
            // quick and dirty fix: kompensate other motors of the body speed
            val += calcAdditionalSpeedFixForGondola();
            gondelMotorController.setSpeedFactor(val);
        }
    }

    /// <summary>
    /// Starts from the rotation factor scaled by the ratio of the two motors' max speeds. When
    /// rotation and the remaining gondola factor are nonzero and share a sign, it then subtracts
    /// 2.6 times that remaining factor. Example with max speeds 10 and 20, rotation 0.5 and gondola
    /// 0.75: 0.5 times 0.5 is 0.25, and the remaining factor is 0.75 minus 0.25, which is 0.5. The
    /// signs match, so the result is 0.25 minus 1.3, which is -1.05.
    /// </summary>
    private float calcAdditionalSpeedFixForGondola()
    {
        float factorOfDreher = dreherMotorController.getSpeedFactor(false);
        float factorOfGondel = gondelMotorController.getSpeedFactor(false);

        float additionalFix = 0f;
        if (factorOfDreher != 0f)
        {
            additionalFix = factorOfDreher * (dreherMotorController.maxSpeed / gondelMotorController.maxSpeed);
        }

        float realGondelFactor = factorOfGondel - additionalFix;
        // Mathf.Sign returns 1 for 0, so the magnitude checks below are what exclude a stopped
        // motor.
        Boolean isTurningSameDir = Mathf.Sign(factorOfDreher) == Mathf.Sign(realGondelFactor);

        if (isTurningSameDir && Mathf.Abs(factorOfDreher) > 0f && Mathf.Abs(realGondelFactor) > 0f)
        {
            additionalFix -= (realGondelFactor * 2f) * 1.3f; //*1.3f from playing..
        }

        return additionalFix;
    }

    /// <summary>
    /// Subtracts the compensation as computed from the current factors, and target is passed
    /// straight to getSpeedFactor.
    /// </summary>
    public float getTargetSpeedOfGondels(bool target = true)
    {
        float retVal = this.gondelMotorController.getSpeedFactor(target) - this.calcAdditionalSpeedFixForGondola();
        return retVal;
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

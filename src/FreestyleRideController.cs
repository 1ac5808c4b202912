/*
 * Controls the freestyle ride: one dreher motor, a set of cross motors driven as one, the
 * restraints, and a gondola brake built on hinge spring damping. While the brake is active,
 * customUpdate raises the damping each frame. Releasing drops it to 0.01 and is allowed only with
 * the restraints fully closed. The restraints toggle only when every motor has stopped and the
 * brake is on. Motors accept commands only while the restraints are not fully opened.
 */
using System;
using UnityEngine;

public class FreestyleRideController : BasicRideController
{
    public ParkableMotorController dreherMotorController;
    public ParkableMotorController[] crossMotorControllers;
    public MovingRestraintController restraintController;

    public HingeJoint[] gondelHinges;

    void Awake()
    {
        // The ride starts braked, so damping begins rising from the first customUpdate.
        setGondelBrake(true);
    }

    private void setGondelDamping(float val)
    {
        // A fresh JointSpring carries only the damper value. Its other fields keep their defaults
        // and replace whatever the hinges held.
        JointSpring spring = new JointSpring();
        spring.damper = val;
        foreach (HingeJoint hinge in gondelHinges)
        {
            hinge.spring = spring;
        }
    }

    private float getGondelDamping()
    {
        // All hinges receive the same spring, so the first stands for the whole set.
        return gondelHinges[0].spring.damper;
    }

    public Boolean isGondelBrakeActivated { get; private set; }

    /// <summary>
    /// Activating only sets the flag. The damping then rises gradually in customUpdate instead of
    /// jumping.
    /// </summary>
    public void setGondelBrake(Boolean activate)
    {
        if (activate)
        {
            isGondelBrakeActivated = true;
        }
        else if (restraintController.isClosed() == false)
        {
            HintGUI.getInstance().showTextHint(Localization.Instance.s("close_restraints_before_brake", "Please close restraints first, before deactivating brake."), 4.0f);
            HintGUI.getInstance().showObjectHints("restraintToggle");
        }
        else
        {
            setGondelDamping(0.01f);
            isGondelBrakeActivated = false;
        }
    }

    protected override void customUpdate()
    {
        if (isGondelBrakeActivated)
        {
            // Damping grows by 5 per second of game time. Example: from 0.01, two seconds of
            // braking give about 10.01. The clamp keeps it between 0 and 99999.
            setGondelDamping(Mathf.Clamp(getGondelDamping() + Time.deltaTime*5, 0, 99999));
        }
    }


    public Boolean crossesParked()
    {
        foreach (GondelMotorController crossMotorController in crossMotorControllers)
        {
            if (crossMotorController.getSpeed() != 0.0f)
            {
                return false;
            }
        }
        return true;
    }

    public override bool isParked()
    {
        // Parked means the current speed of the dreher and of every cross is exactly 0.
        return (dreherMotorController.getSpeed() == 0.0f && crossesParked());
    }

    public override Boolean isInInitialState()
    {
        return isParked() && restraintController.isOpened();
    }

    private void toggleRestraint()
    {
        if (isParked() && isGondelBrakeActivated)
        {
            restraintController.toggle();
        }
    }

    /// <summary>
    /// r only chooses whether the hint shows. Example: crosses still turning and r false. Nothing
    /// toggles, the restraints stay closed, and both the park and brake buttons are hinted.
    /// </summary>
    public void setRestraints(Boolean r)
    {
        toggleRestraint();
        if (!r && !restraintsAreOpeningOrOpened())
        {
            HintGUI.getInstance().showTextHint(Localization.Instance.s("stop_all_engines_and_activate_brake", "Please stop all engines first and activate brake."), 4.0f);
            HintGUI.getInstance().showObjectHints("parkButton");
            HintGUI.getInstance().showObjectHints("brakeButton");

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
            dreherMotorController.setSpeedFactor(0f);
            parkCrosses();
        }
    }

    public void parkCrosses()
    {
        foreach (GondelMotorController crossMotorController in crossMotorControllers)
        {
            crossMotorController.setSpeedFactor(0f);
        }
    }

    public Boolean movementAllowed()
    {
        return !restraintController.isOpened();
    }

    public void setSpeedFactorOfKreuze(float val)
    {
        if (movementAllowed())
        {
            foreach (GondelMotorController crossMotorController in crossMotorControllers)
            {
                crossMotorController.setSpeedFactor(val);
            }
        }
    }

    public float getSpeedOfKreuze(Boolean target = true)
    {
        // All crosses receive the same factor in setSpeedFactorOfKreuze, so the first is read for
        // the set.
        return crossMotorControllers[0].getSpeedFactor(target);
    }

    public void setDreherSpeedFactor(float val)
    {
        if (movementAllowed())
        {
            // The incoming value is stored negated. Panels reading it back through
            // getDreherSpeedFactor undo the sign with reversed bounds.
            dreherMotorController.setSpeedFactor(-val);
        }
    }

    public float getDreherSpeedFactor(Boolean target = true)
    {
        return dreherMotorController.getSpeedFactor(target);
    }
}

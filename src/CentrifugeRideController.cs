/*
 * Applies the centrifuge ride's rules on top of two motors, a lift hub and a restraint. Movement
 * commands are ignored while the restraints are fully open. Both rotation speeds are capped at 0.3
 * while the lift target is below 0.3, and the lift stops at 0.7 unless the dreher factor is
 * exactly 1. The ride counts as parked only when both motors stand still and the hub is at the
 * bottom; customUpdate then damps the gondel hinges. Restraints can only be toggled while parked,
 * and the result is reported to PeopleController.
 */
using UnityEngine;

public class CentrifugeRideController : BasicRideController
{
    public SmoothMotorController dreherMotorController;
    public RotationMotorController mastMotorController;
    public AdjustableVerticalHubController liftController;
    public VirtualRestraintController restraintController;
    public HingeJoint[] gondelHinges;
    private Rigidbody[] gondelRigids;

    void Start()
    {
        base.Start();
    }

    void Awake()
    {
        // Collects each hinge's rigidbody in gondelHinges order.
        gondelRigids = new Rigidbody[gondelHinges.Length];
        int i = 0;
        foreach (HingeJoint joint in gondelHinges)
        {
            gondelRigids[i++] = joint.rigidbody;
        }
    }

    /// <summary>
    /// A damper of 0 also clears the rigidbody constraints; any other value freezes the Y position.
    /// </summary>
    private void setGondelDamping(float val)
    {
        JointSpring spring = new JointSpring();
        spring.damper = val;
        foreach (HingeJoint joint in gondelHinges)
        {
            joint.spring = spring;
            joint.rigidbody.constraints = (val == 0 ? RigidbodyConstraints.None : RigidbodyConstraints.FreezePositionY);
        }
    }

    private void setGondelLimits(bool active)
    {
        JointLimits limits = new JointLimits();
        // When inactive, useLimits is switched off, so the max of 0 has no effect.
        limits.max = (active ? 15 : 0);
        foreach (HingeJoint joint in gondelHinges)
        {
            joint.limits = limits;
            joint.useLimits = active;
        }
    }

    protected override void customUpdate()
    {
        if (isParked())
        {
            setGondelDamping(1f);
        }else
        {
            setGondelDamping(0f);
        }
    }

    public bool hubIsParked()
    {
        // When targeting 0, the hub stops within 0.005 of it, which is below this 0.01 threshold.
        return liftController.getProgress()<0.01f;
    }

    public override bool isParked()
    {
        // Motor speeds must be exactly zero.
        return dreherMotorController.getSpeed () == 0 && mastMotorController.getSpeed() == 0 && hubIsParked();
    }

    public override bool isInInitialState()
    {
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
    /// toggleRestraint ignores r and flips the restraint only when parked; the hint appears when r
    /// is false and the restraint is afterwards still neither opening nor opened.
    /// </summary>
    public void setRestraints(bool r)
    {
        toggleRestraint();
        if (!r && !restraintsAreOpeningOrOpened())
        {
            HintGUI.getInstance().showTextHint(Localization.Instance.s("park_ride_first", "Please park ride first."), 4f);
            HintGUI.getInstance().showObjectHints("parkButton");
        }
        // PeopleController is told in either case, based on the resulting restraint state rather
        // than on r.
        if (restraintsAreClosingOrClosed())
        {
            PeopleController.Instance.startShowingPeople(0, 1);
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
        // While the restraints are fully open, park does nothing.
        if (movementAllowed())
        {
            dreherMotorController.setSpeedFactor(0);
            mastMotorController.setSpeedFactor(0);
            liftController.targetPercentage = 0;
        }
    }

    public bool movementAllowed()
    {
        // Opening or closing restraints still allow movement; only a fully opened restraint blocks
        // it.
        return !restraintController.isOpened ();
    }

    public void setMastMotorSpeedFactor(float val){
        if (movementAllowed())
        {
            // The cap uses the lift target, not the hub's position, and Min leaves negative speeds
            // alone: 0.8 becomes 0.3, but -0.8 stays.
            if (getLiftFactor() < 0.3f)
            {
                val = Mathf.Min(0.3f, val);
            }
            mastMotorController.setSpeedFactor(val);
        }
    }

    public float getMastMotorSpeedFactor() {
        return mastMotorController.getSpeedFactor(true);
    }

    public void setDreherSpeedFactor(float val)
    {
        if (movementAllowed())
        {
            if (getLiftFactor() < 0.3f)
            {
                val = Mathf.Min(0.3f, val);
            }
            dreherMotorController.setSpeedFactor(val);
        }
    }
    public float getDreherSpeedFactor()
    {
        return dreherMotorController.getSpeedFactor(true);
    }

    public void setLiftFactor(float val) 
    {
        if (movementAllowed())
        {
            float maxVal = 0.7f;
            float val2use = val;
            // Example: requesting 0.9 with a dreher factor of 0.8 shows the hint and sets 0.7;
            // with a factor of exactly 1, the full 0.9 is used.
            if (val > maxVal && getDreherSpeedFactor()!=1f)
            {
                HintGUI.getInstance().showTextHint(Localization.Instance.s("put_all_engines_100_percent", "In order to fully move the lift to the top, please set all engines to 100%."), 4f);
                val2use = maxVal;
            }
            liftController.targetPercentage = val2use;
        }
    }
    public float getLiftFactor()
    {
        // Returns the target, which the hub may not have reached yet.
        return liftController.targetPercentage;
    }
}

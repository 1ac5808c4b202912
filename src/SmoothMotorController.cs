/*
 * Ramps a hinge joint's motor velocity toward a requested velocity at a fixed rate each physics
 * step, so an arm speeds up and slows down gradually. Callers set the target as a fraction of
 * maxSpeed. FixedUpdate moves the motor at most changePerSecond per second toward it, rounded to a
 * tenth. Other calls stop the motor at once, freeze the body's rotation or change the spring
 * damper.
 */
using UnityEngine;

public class SmoothMotorController : MonoBehaviour {

    //Target velocity is meant to be in Degree/Second -> fully customizable
    public float targetVelocity = 0;

    //speed of change of motor in KG*deg/second
    public float changePerSecond = 50;

    //The max speed in Degree/Second
    public float maxSpeed = 50;

    private JointMotor myMotorInstance;

    private JointSpring mySpringInstance;

    /// <summary>
    /// Filled lazily by the myJoint property on first use.
    /// </summary>
    private HingeJoint _myJoint;

    //use myJoint Property
    private HingeJoint myJoint {
        get {
            if (_myJoint == null) {
                _myJoint = this.hingeJoint;
            }
            return _myJoint;
        }
    }

    // Use this for initialization
    protected void Awake()
    {
        // One motor value is reused for every write, and its force is copied from the joint's
        // current motor each time.
        myMotorInstance = new JointMotor();
        // The spring is copied once here. setDamper changes only the damper on this copy and
        // writes it back, so the other spring values stay as they were at Awake.
        mySpringInstance = myJoint.spring;
    }

    void FixedUpdate()
    {
        if (myJoint.motor.targetVelocity > targetVelocity)
        {
            // Max keeps a decrease from passing the target. With velocity 50, target 0, rate 50
            // and a 0.02 s step, the next value is 49.
            setNewMotorSpeed(Mathf.Max(myJoint.motor.targetVelocity - changePerSecond * Time.deltaTime, targetVelocity));
        }
        else if (myJoint.motor.targetVelocity < targetVelocity)
        {
            setNewMotorSpeed(Mathf.Min(myJoint.motor.targetVelocity + changePerSecond * Time.deltaTime, targetVelocity));
        }

    }

    //use with internal unit values (Degree/Second)
    private void setNewMotorSpeed(float newSpeed)
    {
        myMotorInstance.force = myJoint.motor.force;
        // Rounded to one decimal, so 12.34 is written as 12.3.
        myMotorInstance.targetVelocity = Mathf.Round(newSpeed * 10) / 10;
        // JointMotor is a struct, so the changed copy must be assigned back to take effect.
        myJoint.motor = myMotorInstance;
    }

    //Set from 0 - 1. (% of max velocity)
    public void setSpeedFactor(float newSpeedFactor)
    {
        targetVelocity = newSpeedFactor * maxSpeed;
    }
    
    public float getSpeedFactor(bool target = true) {
        return (target ? targetVelocity : getSpeed()) / maxSpeed;
    }

    public void instantStop()
    {
        // Both the target and the motor are zeroed, so FixedUpdate has nothing left to ramp.
        setSpeedFactor(0);
        setNewMotorSpeed(0);
    }

    public void instantStop(bool makeKinematic)
    {
        if (makeKinematic)
        {
            setFreezeRotation(true);
        }
        instantStop();
    }

    public void setFreezeRotation(bool val)
    {
        if (val)
        {
            // Freezing sets a Z constraint plus the freezeRotation flag. Unfreezing clears all
            // constraints, including any set elsewhere.
            myJoint.rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ;
        }
        else
        {
            myJoint.rigidbody.constraints = RigidbodyConstraints.None;
        }
        hingeJoint.rigidbody.freezeRotation = val;
    }


    public void setDamper(float val)
    {
        mySpringInstance.damper = val;
        myJoint.spring = mySpringInstance;
    }

    //Unit in Degrees/second
    public float getSpeed()
    {
        return myJoint.motor.targetVelocity;
    }

    public float getTargetSpeed()
    {
        return targetVelocity;
    }
}

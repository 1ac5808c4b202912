/*
 * Feeds the parkable motor base the transform's local Y rotation.
 */
using UnityEngine;

public class ArmMotorController : ParkableMotorController {

    protected override float getAngle()
    {
        return this.transform.localEulerAngles.y;
    }
}

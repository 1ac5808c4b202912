/*
 * Measures the arm's z rotation relative to the body its hinge is connected to.
 */
using UnityEngine;

public class GondelArmMotorController : ParkableMotorController
{
	protected override float getAngle ()
	{
		float unadjusted = transform.localEulerAngles.z;
		float outer = hingeJoint.connectedBody.transform.localEulerAngles.z;
		
		// Adds 360 to negative differences so the result stays in 0..360. For example, 10 minus
		// 350 gives 20.
		if(unadjusted >= outer)
		{
			return (unadjusted-outer);
		}else{
			return (unadjusted-outer+360);
		}
	}
}

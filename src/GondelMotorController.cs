/*
 * Reports the raw local y euler angle, which lies in 0..360.
 */
using UnityEngine;

public class GondelMotorController : ParkableMotorController
{
	protected override float getAngle ()
	{
		float angle = transform.localEulerAngles.y;
		return angle;
	}
}

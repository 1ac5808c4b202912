/*
 * Adds a parking mode to SmoothMotorController. activateParkMode turns toward angle 0/360,
 * choosing the direction by comparing the current angle with initalAngle. Update then slows to
 * parkSpeed/2.5 inside the last 50 degrees and stops once isParked is true. Calling setSpeedFactor
 * cancels parking.
 */
using UnityEngine;

public class ParkableMotorController : SmoothMotorController
{
	bool park;

	protected float parkSpeed = .25f;
	
	public int angleIndex = 2;
	
	public float initalAngle = 180;
	
	void Update()
	{
		if(park)
		{
			if(isParked())
			{
				instantStop();
				park = false;
			}else if(getAngle()>310)
			{
				// Near the end, the motor crawls at parkSpeed/2.5, which is 0.1 by default. Above
				// 310 it keeps moving forward toward 360, and below 50 it moves backward toward 0.
				base.setSpeedFactor(parkSpeed/2.5f);
			}else if(getAngle()<50)
			{
				base.setSpeedFactor(-parkSpeed/2.5f);
			}
		}
	}
	
	public void setSpeedFactor(float newSpeedFactor)
	{
		base.setSpeedFactor(newSpeedFactor);
		
		park = false;
	}
	
	public void activateParkMode()
	{
		park = true;
		if(getAngle()<=initalAngle)
		{
			base.setSpeedFactor(-parkSpeed);
		}else{
			base.setSpeedFactor(parkSpeed);
		}
	}
	
	protected virtual float getAngle()
	{
		return transform.localEulerAngles[angleIndex];
	}
	
	public bool isParked()
	{
		// The parked window is just below 360 or just above 0.
		return getAngle()>359.3 || getAngle()<.07;
	}
}

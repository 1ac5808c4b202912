using UnityEngine;

public static class MathfX {

	public static float calculatePitch(float distance, float speed, float length) {

		float travelTime = (Mathf.Abs(distance)/speed) ;
		float pitch = length / travelTime;
		return pitch;
	}
	
	public static float ClampAngle (float angle, float min, float max) {
		
		
		if (angle < 90 || angle > 270){       // if angle in the critic region...
	
			if (angle > 180) angle -= 360;  // convert all angles to -180..+180
			if (max > 180) max -= 360;
			if (min > 180) min -= 360;
		
		}
	
		angle = Mathf.Clamp(angle, min, max);
		if (angle < 0) angle += 360;  // if angle negative, convert to 0..360

		return angle;
		
	}
	
	public static float convertAngleTo180Base (float angle) {
		
		
		if (angle > 180)
		{       // convert to -180..+180

			 angle -= 360;

		}
		if(angle < -180)
		{
			angle += 360;  
		}
		
		return angle;
		
	}
}

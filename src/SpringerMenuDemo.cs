/*
 * Animates a hub and a motor without user input. The hub factor follows |sin(t·speedFactor)|,
 * which stays in 0..1, and the motor gets cos(sin(t·speedFactor)).
 */
using UnityEngine;

public class SpringerMenuDemo : MonoBehaviour {

	public AdjustableHubController hub;
	public ParkableMotorController motor;

	private float lastSpeedUp;
	private float speedFactor = 2.0f;

	private void Update()
	{
		hub.setHubFactor (Mathf.Abs(Mathf.Sin (Time.time*speedFactor)));
		// Five seconds after lastSpeedUp the speed rises to 4. After ten seconds it drops back to
		// 2 and the timer restarts, so each cycle is 10 seconds long.
		if((Time.time-lastSpeedUp) > 5.0f){
			speedFactor = 4;
			if((Time.time - lastSpeedUp) > 10.0f){
				speedFactor = 2;
				lastSpeedUp = Time.time;
			}
		}

		motor.setSpeedFactor (Mathf.Cos (Mathf.Sin (Time.time*speedFactor)));
	}
}

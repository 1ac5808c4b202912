/*
 * Drives the demo motor's speed factor along |cos(t/5)|, which swings between 0 and 1 and back
 * roughly every 15.7 seconds.
 */
using UnityEngine;

/** Script just for demonstrating merry ride in the menu with changing speed! **/
public class MerryMenuDemo : MonoBehaviour {
	public ParkableMotorController motor;
	void Update () {
		motor.setSpeedFactor(Mathf.Abs(Mathf.Cos(Time.time/5)));
	}
}

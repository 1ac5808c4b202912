using UnityEngine;

/// <summary>
/// Sets the audio pitch from the hinge motor's target speed, rising linearly above minPitch.
/// </summary>
public class MotorSoundPitch : MonoBehaviour {
	HingeJoint myJoint;
	AudioSource myAudio;
	
	public float maxVelocity = 80f;
	
	public float minPitch = 0.2f;
	public float maxPitch = 1f;
	
	void Start () {
		myJoint = hingeJoint;
		myAudio = audio;
	}
	
	void Update () {
		
		// With the defaults, a target velocity of 40 gives 40 / 80 * 1 + 0.2 = 0.7.
		myAudio.pitch = Mathf.Abs(myJoint.motor.targetVelocity) / maxVelocity * maxPitch + minPitch;

	}
}

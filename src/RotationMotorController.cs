/*
 * Spins the object about motorAxis at currentVelocity degrees per second. Update ramps
 * currentVelocity toward targetVelocity by changePerSecond per second and sets the engine pitch,
 * while FixedUpdate applies the rotation with the fixed time step. Callers set the target as a
 * fraction of maxSpeed through setSpeedFactor.
 */
using UnityEngine;

public class RotationMotorController : MonoBehaviour
{
	
	public float changePerSecond = 50;
	public float maxSpeed = 50;
	public Vector3 motorAxis = Vector3.up;
	
	public float targetVelocity;
	public float currentVelocity;
	
	public bool pitchEngineSound = true;
	
	Transform myTransform;
	
	AudioSource myAudio;
	
	protected void Awake ()
	{
		myTransform = transform;
		myAudio = audio;
	}
	
	void Update ()
	{
		if(currentVelocity > targetVelocity)
		{
			// Max and Min stop the ramp exactly at the target instead of overshooting it.
			setNewMotorSpeed(Mathf.Max(currentVelocity - changePerSecond * Time.deltaTime,targetVelocity));
		}else if(currentVelocity < targetVelocity)
		{
			setNewMotorSpeed(Mathf.Min(currentVelocity + changePerSecond * Time.deltaTime,targetVelocity));
		}
		
		if(pitchEngineSound && myAudio!=null)
		{
			// Pitch is 0.2 at standstill and 1.2 at maxSpeed, in either direction.
			myAudio.pitch = Mathf.Abs(currentVelocity)/maxSpeed+.2f;
		}
	}
	
	void FixedUpdate()
	{
		myTransform.Rotate(motorAxis*currentVelocity*Time.fixedDeltaTime);
	}
	
	void setNewMotorSpeed(float newSpeed)
	{
		// Rounds the speed to one decimal place. For example, 12.34 becomes 12.3.
		currentVelocity = Mathf.Round(newSpeed*10)/10;
	}
	
	public void setSpeedFactor(float newSpeedFactor)
	{
		targetVelocity = newSpeedFactor*maxSpeed;
	}
	
	public float getSpeedFactor(bool target = true)
	{
		// Returns the target or the current velocity as a fraction of maxSpeed, so 25 with a
		// maxSpeed of 50 gives 0.5.
		return (target ? targetVelocity : getSpeed())/maxSpeed;
	}
	
	public void instantStop()
	{
		setSpeedFactor(0);
		currentVelocity = 0;
	}
	
	public void instantStop(bool makeKinematic)
	{
		instantStop();
	}
	
	
	public float getSpeed()
	{
		return currentVelocity;
	}
	
	public float getTargetSpeed()
	{
		return targetVelocity;
	}
}

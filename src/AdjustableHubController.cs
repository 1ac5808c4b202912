/*
 * Rotates the object about one local axis toward an angle between rotationDown and rotationUp,
 * chosen by targetFactor, at speed degrees per second. Update steps toward that target each frame,
 * and LateUpdate then clamps the axis angle back into the range between the two limits.
 * setHubFactor changes the target and restarts the movement sound. isSafe reports whether the last
 * Update found the hub within one frame's step of its target, and isUp and isDown check the
 * current angle against each end within 2 degrees.
 */
using UnityEngine;
using System.Collections;

public class AdjustableHubController : MonoBehaviour {

    public float speed = 50f;
	
	public int axisIndex;
	
	public float rotationUp;
	public float rotationDown;
	
	public float targetFactor;
	
	public bool doPitch = true;
	
	public AudioSource audioSource;
	
	void Awake()
	{
		if(audioSource==null)
		{
			audioSource = GetComponent<AudioSource>();
		}
		targetFactor = 0;
	}
	
	Transform _myTransform;
	Transform myTransform
	{
		get
		{
			if(_myTransform == null)
			{
				_myTransform = transform;
			}
			
			return _myTransform;
		}
	}
	
	bool _isSafe = true;
	
	void Update () {
		
		float currentAngle = getCurrentAngle();
		float targetAngle = getTargetAngle();
		
		// Degrees allowed this frame, which also serves as the tolerance band: a gap within plus
		// or minus this value causes no rotation, so the hub never overshoots by more than one
		// step. For example, speed 50 and deltaTime 0.02 give 1 degree.
		float speedApply = (speed * Time.deltaTime);
		
		float movementFactor = 0f;
		
		if((currentAngle-targetAngle) > speedApply)
		{
			movementFactor = -1;
			_isSafe = false;
		}else if((currentAngle-targetAngle) < -speedApply)
		{
			movementFactor = 1;
			_isSafe = false;
		}else{
			_isSafe = true;
		}
		
		if(movementFactor!=0)
		{
			Vector3 vec = Vector3.zero;
			// Only the selected axis component is non-zero, so Rotate turns about that single
			// local axis.
			vec[axisIndex] = speedApply*movementFactor;
			myTransform.Rotate(vec);
		}
	}
	
	public float getCurrentAngle()
	{
		// DeltaAngle maps the 0..360 euler value into -180..180, so a raw 350 reads as -10 and
		// compares correctly with negative limits.
		return Mathf.DeltaAngle(0, myTransform.localEulerAngles[axisIndex]);
	}
	
	float getTargetAngle()
	{
		// Factor 0 gives rotationDown and 1 gives rotationUp. For example, down -30, up 60 and
		// factor 0.5 give 15.
		return Mathf.Lerp(rotationDown,rotationUp,targetFactor);
	}
	
	void LateUpdate () {
		Vector3 eulers = myTransform.localEulerAngles;
		
		// The smaller limit is always passed first, so the two limits may be configured in either
		// order.
		if(rotationDown<rotationUp)
		{
			eulers[axisIndex] = MathfX.ClampAngle(myTransform.localEulerAngles[axisIndex],rotationDown,rotationUp);
		}else{
			eulers[axisIndex] = MathfX.ClampAngle(myTransform.localEulerAngles[axisIndex],rotationUp,rotationDown);
		}
		
		myTransform.localEulerAngles = eulers;
	}
	
	public void setHubFactor(float val)
	{
		// Setting the same value again leaves the sound alone.
		if(targetFactor!=val)
		{
			targetFactor = val;
			sound();
		}
	}
	
	public float getHubFactor(bool target=true)
	{
		return targetFactor;
	}
	
	public bool isSafe()
	{
		return _isSafe;
	}
	
	public bool isDown()
	{
		Debug.Log(gameObject);
		Debug.Log(myTransform);
		return Mathf.Abs(getCurrentAngle()-rotationDown) < 2;
	}
	
	public bool isUp()
	{
		return Mathf.Abs(getCurrentAngle()-rotationUp) < 2;
	}
	
	void sound()
	{
		if(audioSource!=null)
		{
			audioSource.Stop();
			// This cancels a pending stopPlaying from an earlier change, so it cannot cut off the
			// new sound.
			StopAllCoroutines();
			
			if(doPitch)
			   audioSource.pitch = MathfX.calculatePitch(getTargetAngle()-getCurrentAngle(),speed,audioSource.clip.length); // adjust so it takes as long to set the target-angle as the sound takes!
			audioSource.Play();

			// Without pitching, the clip is stopped once the travel time has passed, which is the
			// remaining angle divided by speed. For example, 30 degrees at 50 gives 0.6 seconds.
			if(!doPitch)
			    StartCoroutine(stopPlaying());
		}
	}
	
	IEnumerator stopPlaying()
	{
		yield return new WaitForSeconds(Mathf.Abs(getTargetAngle()-getCurrentAngle())/speed);
		audioSource.Stop();
	}
}

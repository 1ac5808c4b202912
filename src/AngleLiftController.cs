/*
 * Drives one local euler axis of the object toward targetAngle at factor degrees per second,
 * keeping both the target and the actual angle within stableAngle..maxAngle. negativ flips the
 * sign, so the lift can move in the negative direction while its angles are still configured as
 * positive numbers. Any change of targetAngle, whether direct, through targetAngleFactor or
 * through park, restarts the sound and schedules it to stop when the estimated travel time has
 * elapsed.
 */
using UnityEngine;
using System.Collections;

public class AngleLiftController : MonoBehaviour {
	
	public float maxAngle=90;

	public float factor = .5f;
	
	public bool negativ;
	
	public float targetAngleFactor{
		get{
			return Mathf.Abs(targetAngle/maxAngle);
		}
		set{
			targetAngle = maxAngle*value;
		}
	}
	
	public float _targetAngle;
	
	public float targetAngle{
		get{
			return _targetAngle;
		}
		set{
			
			if(_targetAngle != value)
			{
				_targetAngle = value;
				sound();
			}
		}
	}
	
	public float stableAngle;
	
	Transform myTransform;
	
	public int angleIndex;
	
	public bool forceZero = true;
	
	public AudioSource audioSource;
	
	void Start()
	{
		if(audioSource==null)
		{
			audioSource = audio;
		}
		
		myTransform = transform;
	}

	void Update () {
		
		// The other components stay zero, so the write-back at the end of Update also sets every
		// other local euler axis to zero.
		Vector3 eulers = Vector3.zero;
		
		eulers[angleIndex] = Mathf.DeltaAngle(0, myTransform.localEulerAngles[angleIndex]);
		
		int mult = negativ ? -1 : 1;
		
		// The angle is expressed in positive terms. For example, with negativ set, a raw -20 gives
		// a curAngle of 20.
		float curAngle = mult*eulers[angleIndex];
		
		if(targetAngle<stableAngle)
		{
			targetAngle = stableAngle;
		}else if(targetAngle>maxAngle)
		{
			targetAngle = maxAngle;
		}
		
		// A 0.5 degree dead band keeps the lift from jittering around its target.
		if(Mathf.Abs(curAngle-targetAngle)>.5)
		{
			if(curAngle < targetAngle)
			{
				eulers[angleIndex] += mult*Time.deltaTime*factor;
			}else if(curAngle > targetAngle)
			{
				eulers[angleIndex] -= mult*Time.deltaTime*factor;
			}
		}
		

		// The result is clamped in positive terms after the step and written back with its sign
		// restored.
		if(eulers[angleIndex]*mult<stableAngle)
		{
			eulers[angleIndex] = mult*stableAngle;	
		}else if(eulers[angleIndex]*mult>maxAngle)
		{
			eulers[angleIndex] = mult*maxAngle;	
		}
		
		myTransform.localEulerAngles = eulers;
	}
	
	public bool isParked()
	{
		// True when the absolute angle is no more than 0.5 above stableAngle, and also when it is
		// anywhere below stableAngle.
		return Mathf.Abs(Mathf.DeltaAngle(0, myTransform.localEulerAngles[angleIndex]))-stableAngle <= .5;
	}
	
	public void park()
	{
		targetAngle = stableAngle;
	}
	
	public float getCurrentValueAsFactor()
	{
		return Mathf.Abs(Mathf.DeltaAngle(0, myTransform.localEulerAngles[angleIndex])/maxAngle);
	}
	
	void sound()
	{
		if(audioSource!=null)
		{
			audioSource.Stop();
			audioSource.Play();
			StopAllCoroutines();
			StartCoroutine(stopPlaying());
		}
	}
	
	IEnumerator stopPlaying()
	{
		// Waits for the remaining distance divided by factor.
		yield return new WaitForSeconds(Mathf.Abs(targetAngle-Mathf.Abs(Mathf.DeltaAngle(0, myTransform.localEulerAngles[angleIndex])))/factor);
		audioSource.Stop();
	}
}

/*
 * Holds a hinge joint at one angle by setting its min and max limits to the same value and
 * stepping that value toward targetAngle at factor degrees per second. It applies the same target
 * clamping, 0.5 degree dead band, negativ sign flip and timed sound as a transform-driven lift,
 * but its state lives in myLimits rather than in the transform.
 */
using UnityEngine;
using System.Collections;

public class LimitMotorController : MonoBehaviour
{
	JointLimits myLimits;
	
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

	HingeJoint myJoint;
	
	public AudioSource audioSource;
	
	void Start ()
	{
		if(audioSource==null)
		{
			audioSource = audio;
		}
		
		// A new JointLimits starts with all limits at zero rather than the joint's configured
		// limits, so the first Update pins the joint at 0 before stepping.
		myLimits = new JointLimits();
		myJoint = hingeJoint;
	}

	void Update(){
		
		int mult = negativ ? -1 : 1;
		
		// The absolute value is used because with negativ set the stored limit is negative.
		float angle = Mathf.Abs(myLimits.max);
		
		if(targetAngle<stableAngle)
		{
			targetAngle = stableAngle;
		}else if(targetAngle>maxAngle)
		{
			targetAngle = maxAngle;
		}
		
		if(Mathf.Abs(angle-targetAngle)>.5)
		{
			if(angle < targetAngle)
			{
				myLimits.max += mult*Time.deltaTime*factor;
			}else if(angle > targetAngle)
			{
				myLimits.max -= mult*Time.deltaTime*factor;
			}
		}
		

		if(myLimits.max*mult<stableAngle)
		{
			myLimits.max = mult*stableAngle;	
		}else if(myLimits.max*mult>maxAngle)
		{
			myLimits.max = mult*maxAngle;	
		}
		
		// Setting min equal to max pins the joint at exactly that angle.
		myLimits.min = myLimits.max;
		myJoint.limits = myLimits;
	}
	
	public void instantAddPosition(float val)
	{
		myLimits.max += val;
		myLimits.min = myLimits.max;
		myJoint.limits = myLimits;
		// The target is moved to the new position so Update does not drive the joint back; the
		// setter also restarts the sound.
		targetAngle = myLimits.max;
	}
	
	public bool isParked()
	{
		return Mathf.Abs(myLimits.max)-stableAngle <= .5;
	}
	
	public void park()
	{
		targetAngle = stableAngle;
	}
	
	public float getCurrentValueAsFactor()
	{
		return Mathf.Abs(myLimits.max/maxAngle);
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
		yield return new WaitForSeconds(Mathf.Abs(targetAngle-Mathf.Abs(myLimits.max))/factor);
		audioSource.Stop();
	}
}

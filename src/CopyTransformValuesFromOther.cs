/*
 * Copies rotation and/or position from source onto this object, either every Update or, when
 * inFixedUpdate is true at Start, in a coroutine that runs after each physics step.
 * takeGlobalValues switches the copy from local values to world-space values.
 */
using UnityEngine;
using System.Collections;

public class CopyTransformValuesFromOther : MonoBehaviour {

	public Transform source;
	
	public bool localRotation = true;
	public bool localPosition = true;
	
	public bool takeGlobalValues;
	
	public bool inFixedUpdate;
	
	Transform myTransform;
	
	void Start () {
		myTransform = transform;
		
		// inFixedUpdate is read only here to decide whether the coroutine starts.
		if(inFixedUpdate)
		{
			StartCoroutine(fixedU());
		}
	}
	
	IEnumerator fixedU()
	{
		while(true)
		{
			work();
			// WaitForFixedUpdate resumes the loop after each physics step.
			yield return new WaitForFixedUpdate();
		}
	}
	
	void Update () {
		if(!inFixedUpdate)
		    work();
	}
	
	void FixedUpdate ()
	{
		if(inFixedUpdate)
		{
		}
	}
	
	void work()
	{
		if(localRotation)
		{
			// World values make this object match source in world space even when the two have
			// different parents.
			if(takeGlobalValues)
			{
			     myTransform.rotation = source.rotation;
			}else{
				 myTransform.localRotation = source.localRotation;	
			}
		}
		
		if(localPosition)
		{
			if(takeGlobalValues)
			{
			    myTransform.position = source.position;
			}else{
					myTransform.localPosition = source.localPosition;	
			}
		}
	}
}

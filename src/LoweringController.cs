/*
 * Moves a platform object between its start position and an offset from it with a GoKit tween. It
 * tracks four phase flags and restarts a sound on every move.
 */
using UnityEngine;

public class LoweringController : MonoBehaviour {
	
	//Parameter
	public GameObject objectToLower;
	public Vector3 relativePositionDifference;
	public float duration;
	public AudioSource audioSource;
	
	//Helper
	Vector3 startPosition;
	public bool isLowered = false;
	public bool isLowering = false;
	public bool isRaising = false;
	public bool isRaised = true;
	
	
	//initialize
	private void Start(){
		if(audioSource == null) audioSource = audio;
		
		if(objectToLower == null) objectToLower = gameObject;
		startPosition = objectToLower.transform.localPosition;
	}
	
	//Functions
	public void lower () {
		isRaising = isRaised = false;
		isLowering = true;
		Go.killAllTweensWithTarget(objectToLower.transform);
		// isLowered becomes true only when the tween completes, so callers see the platform as
		// lowered only after the full duration has passed.
		objectToLower.transform.localPositionTo(duration, startPosition+relativePositionDifference).setOnCompleteHandler(agt => {isLowered = true; isLowering = false;} );
		sound();
	}
	
	public void raise () {
		isLowering = isLowered = false;
		isRaising = true;
		Go.killAllTweensWithTarget(objectToLower.transform);
		objectToLower.transform.localPositionTo(duration, startPosition).setOnCompleteHandler(agt => {isRaised = true; isRaising = false;} );
		sound();
	}
	
	public void toggle(){
		// Toggling while the platform is still lowering turns the move into a raise instead of
		// restarting the descent.
		if(isLowered ||isLowering){
			raise ();
		}else{
			lower ();
		}
	}
	
	private void sound(){
		if(audioSource != null){
			audioSource.Stop();
			audioSource.Play();
		}
	}
}

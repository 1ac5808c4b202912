/*
 * Raises a transform to yPositionToAdd above its starting height while doHub is set, and lowers it
 * back otherwise, at speed units per second. isSafe turns false as soon as raising starts and true
 * only when it is back at the start height. isUp turns true at the top and false as soon as
 * lowering starts.
 */
using UnityEngine;

public class VerticalHubController : MonoBehaviour {
	
	
	public float speed = 1f;
	
	public float yPositionToAdd = 0f;
	
	public bool doHub = false;
	public bool isSafe = true;
	
	public bool isUp = false;
	
	private float yStartPosition;
	
	private Transform myTransform;
	
	
	public AudioSource audioSource;
	
	// Use this for initialization
	void Start () {
		if (audioSource == null){
			audioSource = audio;	
		}
		myTransform = transform;
		yStartPosition = myTransform.position.y;
	}
	
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		if (doHub){
			isSafe =false;
			if (myTransform.position.y < (yStartPosition + yPositionToAdd)){
				myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y + (Time.deltaTime * speed), myTransform.position.z);
			}
			else {
				isUp = true;
			}
		}
		else {
			isUp = false;
			if (myTransform.position.y > yStartPosition){
				myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y - (Time.deltaTime * speed), myTransform.position.z);
			}
			else {
				isSafe = true;
			}
		}
		
	}
	
	public bool isGoingUp(){
		return doHub && !isSafe;
	}
	
	public bool isGoingDown(){
		return !isUp && !doHub;
	}
	
	public bool isSafeUp(){
		return isUp;
	}
	
	
	
	public void toggle(){
		doHub = !doHub;
		// Running Update at once sets isSafe and isUp in the same call, so a caller that checks
		// isGoingUp or isGoingDown right after toggle already sees the new direction.
		Update();
		sound();
	}
	
	
	public void sound(){
		
		if (audioSource != null){
			audioSource.Stop();
			audioSource.Play();
		}
	}
	
}

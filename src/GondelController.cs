/*
 * Controls the gondola's brake. While the brake is on, the hinge damping rises each frame and, 0.2
 * s later, a FixedJoint locks the gondola to the arm. Releasing the brake cancels that pending
 * lock and removes the joint.
 */
using UnityEngine;
using System.Collections;

public class GondelController : MonoBehaviour {

	public AudioSource breakSound;
	private bool breakActive;
	private JointSpring mySpring;

	public GameObject arm;

	void Awake () {
		mySpring = new JointSpring();
	}
	
	void Update () {
		if (breakActive) {
			// Starts from the hinge's current damper and adds 2 per second, capped at 5. From
			// 0.045, the cap is reached after about 2.5 seconds.
			mySpring.damper = Mathf.Min(5, hingeJoint.spring.damper+Time.deltaTime*2);
		} else {
			mySpring.damper = 0.045f;
		}
		hingeJoint.spring = mySpring;
	}

	public bool isBreakActive ()
	{
		return breakActive;
	}

	public void activateBreak() {
		breakActive = true;
		StartCoroutine ("addFixedJointToGondel");
		if (breakSound != null) {
			breakSound.pitch = Random.Range(0.9f, 1.1f);
			breakSound.Play ();
		}
	}

	public IEnumerator addFixedJointToGondel () {
		yield return new WaitForSeconds(0.2f);
		FixedJoint fj = GetComponent<FixedJoint>();
		if (fj != null)
			Destroy(fj);
		gameObject.AddComponent<FixedJoint>().connectedBody = arm.rigidbody;
	}

	public void deactivateBreak() {
		breakActive = false;
		StopCoroutine ("addFixedJointToGondel");
		FixedJoint fj = GetComponent<FixedJoint>();
		if (fj != null)
			Destroy(fj);
	}

	public bool isAtBottom ()
	{
		// Tests the quaternion x component, not degrees; ±0.1 is about ±11° for a rotation purely
		// about x.
		return transform.rotation.x < 0.1 && transform.rotation.x > -0.1;
	}
}

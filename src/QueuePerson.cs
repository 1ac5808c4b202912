/*
 * Moves a queued person forward under physics and stops them at the End marker or on contact with
 * another person. startWalking plays the walk animation, faces the target and sets the walk flag,
 * which FixedUpdate reads to step the rigidbody along its forward axis. Contacts with other people
 * are ignored for 0.1 seconds after each start, so someone already touching the person ahead is
 * not stopped at once.
 */
using UnityEngine;
using System.Collections;

public class QueuePerson : MonoBehaviour
{
	public int spawnIndex;

	private Transform myTransform;
	private Animation myAnimation;
	private Rigidbody myRigid;
	private CharacterController charController;

	private bool initialized;
	private bool walk;
	private bool ignorePersonHit;

	private static float SPEED = 1.0f;

	/// <summary>
	/// Public and guarded, so the spawner can call it right after instantiation and Unity can call
	/// it again later without redoing the setup.
	/// </summary>
	public void Start()
	{
		if(!initialized){
			myTransform = transform;
			myAnimation = animation;
			myRigid = rigidbody;
			myAnimation.wrapMode = WrapMode.Loop;
			initialized = true;
		}
	}

	public void startWalking(Vector3 target)
	{
		myAnimation.Play("walk");
		myTransform.LookAt(target);
		walk = true;
		ignorePersonHit = true;
		zeroXRotation ();
		StartCoroutine(resetIgnorePersonHit());
	}

	private IEnumerator resetIgnorePersonHit()
	{
		yield return new WaitForSeconds(0.1f);
		ignorePersonHit = false;
	}

	private void stopWalking()
	{
		walk = false;
		myAnimation.Play("idle");
		zeroXRotation ();
	}

	private void zeroXRotation()
	{
		// Clears the pitch that LookAt adds when the target is higher or lower, which keeps the
		// person upright.
		Vector3 rotation = myTransform.localEulerAngles;
		rotation.x = 0.0f;
		myTransform.localEulerAngles = rotation;
	}

	private void FixedUpdate()
	{
		if(walk)
			myRigid.MovePosition(myTransform.position + myTransform.forward * SPEED * Time.deltaTime);
	}

	private void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name.Equals("End") || (!ignorePersonHit && collision.gameObject.GetComponent<QueuePerson>() != null))
			stopWalking();
	}
}

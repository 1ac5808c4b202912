/*
 * Wraps a parkable motor with a temporary stop. Activating it saves the target speed factor,
 * triples the ramp rate and drops the speed to zero. Releasing it restores the factor at once and
 * restores the ramp rate half a second later.
 */
using UnityEngine;
using System.Collections;

public class ArmController : ParkableMotorController {
		
	private float oldSpeedFactor; // only needed for temporary stop
	private float initialChangePerSecond;
	
	void Awake() {
		base.Awake();
		initialChangePerSecond = changePerSecond;
	}
	
	public void activateTemporaryStop() {
		float oldSpeedFactor = this.getSpeedFactor(true);
		this.changePerSecond *= 3;
		this.setSpeedFactor(0f);
		// The field is assigned only after setSpeedFactor(0f), because the override below ignores
		// new factors while a saved factor is nonzero.
		this.oldSpeedFactor = oldSpeedFactor;
	}
	
	public void deactivateTemporaryStop() {
		float speedToRestore = this.oldSpeedFactor;
		// Cleared before restoring, so the override accepts the saved factor.
		this.oldSpeedFactor = 0;
		this.setSpeedFactor(speedToRestore);
		
		base.StartCoroutine("setBackChangesPerSecond");
	}
	
	IEnumerator setBackChangesPerSecond()
	{
		yield return new WaitForSeconds(0.5f);
		this.changePerSecond = initialChangePerSecond;
	}
	
	public void setSpeedFactor(float newSpeedFactor) {
		if (oldSpeedFactor == 0) {
			base.setSpeedFactor(newSpeedFactor);
		}
	}
	
	public bool isAtBottom() {
		return transform.rotation.x < 0.1 && transform.rotation.x > -0.1;
    }
}

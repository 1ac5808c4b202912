using UnityEngine;

/// <summary>
/// Keeps the two parts of a hydraulic cylinder aligned by turning each part every frame to face the
/// other's joint, so the piston follows however its ends are moved.
/// </summary>
public class MovableHydraulik : MonoBehaviour {
	public Transform outer;
	public Transform outerJoint;
	public Transform inner;
	public Transform innerJoint;
	
	void Start () {
		
	}
	
	void Update () {
		outer.LookAt(innerJoint);
		inner.LookAt(outerJoint);
	}
	
	void OnDrawGizmosSelected() {
		Gizmos.color = Color.blue;
		// Draws the outer part's aim direction in the editor while it is selected.
		Gizmos.DrawRay(outer.position, outer.forward);
	}
}

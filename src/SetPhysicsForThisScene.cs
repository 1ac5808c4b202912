/*
 * Sets the physics fixed time step while this object exists. It saves the global value in Awake
 * and puts it back in OnDestroy.
 */
using UnityEngine;

public class SetPhysicsForThisScene : MonoBehaviour {

    public float fixedTimeStep = 0.02f;
    private float initalFixedTimeStep;

    void Awake() {
        initalFixedTimeStep = Time.fixedDeltaTime;
        Time.fixedDeltaTime = fixedTimeStep;
    }
    
    void OnDestroy() {
        Time.fixedDeltaTime = initalFixedTimeStep;
    }
}

/*
 * Swings a transform back and forth around a local axis with a sine wave, while the swing's
 * amplitude eases toward a target angle. An engine sound's pitch follows the swing. Callers set
 * and read the amplitude as a fraction of maxAngle. Each frame the rotation is rebuilt from the
 * one captured in Start, so swings never add up.
 */
using UnityEngine;

public class SinRotationController : MonoBehaviour {

    private Transform myTransform;

    public float targetAngle = 0f;
    public float currentAngle = 0f;
    private Vector3 initalRotation;
    public float maxAngle = 90f;
    public float speed = 0.5f;
    public Vector3 rotationVector = Vector3.right;

    public AudioSource engineSound;

    // Use this for initialization
	void Start () {
        myTransform = this.transform;
        initalRotation = myTransform.localEulerAngles;
	}

    void Update () {
        //delta angle for target angle:
        float change = 0;
        // Amplitude grows at speed degrees per second but shrinks at half that rate. With speed
        // 0.5 it rises 0.5 per second and falls 0.25.
        if (currentAngle < targetAngle) {
            change = speed * Time.deltaTime;
        } else if(currentAngle > targetAngle) {
            change = -speed / 2 * Time.deltaTime;
        }

        currentAngle += change;

        float rotAngle = 0f;
        // Once the target is zero and the amplitude rounds to 0 (below 0.5), it snaps to exactly
        // zero, which is the value isParked tests.
        if (targetAngle != 0 || Mathf.Round(currentAngle) != 0) {
            // sin(Time.time / 2) repeats every 4π seconds, about 12.6, and is scaled by the
            // current amplitude.
            rotAngle = Mathf.Sin(Time.time / 2) * currentAngle;
        } else {
            currentAngle = targetAngle;
        }
        myTransform.localEulerAngles = initalRotation;
        myTransform.Rotate(rotAngle * rotationVector, Space.Self);

        updateEngineSound(rotAngle);
        
	}

    private void updateEngineSound(float rotation) {
        if (engineSound != null) {
            // Pitch is the share of maxAngle reached, with a floor of 0.1. For example, 45 of 90
            // degrees gives 0.5.
            engineSound.pitch = Mathf.Max(0.1f, Mathf.Abs(rotation) / maxAngle);
        }
    }

    public void setTargetAngleFactor(float f) {
        targetAngle = f * maxAngle;
    }

    public float getAngleFactor(bool target = false) {
        if (target) {
            return targetAngle / maxAngle;
        } else {
            return currentAngle / maxAngle;
        }
    }

    public bool isParked()
    {
        return (currentAngle == 0);
    }
}

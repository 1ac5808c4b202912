/*
 * Rotates the object between two sets of local Euler angles according to its local height, once
 * per frame.
 */
using UnityEngine;

public class InterpolateRotationAccordingYPos : MonoBehaviour {

    public float yToBeginInterpolate;
    public float yToEndInterpolate;
    public Vector3 localEulersInterpolationStart = Vector3.zero;
    public Vector3 localEulersInterpolationEnd;
    private Transform myTransform;

    void Start() {
        myTransform = transform;
    }

    void Update() {

        float y = myTransform.localPosition.y;
        // For example, begin 0 and end 2 with y at 1 gives 0.5 and the halfway angles.
        // Vector3.Lerp clamps the factor to 0..1, so heights outside the range hold the end
        // angles.
        float scaleFactor = (y - yToBeginInterpolate) / (yToEndInterpolate - yToBeginInterpolate);
        myTransform.localEulerAngles = Vector3.Lerp(localEulersInterpolationStart,
                                                    localEulersInterpolationEnd,
                                                    scaleFactor);
    }
}

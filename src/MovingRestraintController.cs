/*
 * Opens and closes a set of handles by rotating them a step each frame around rotationAxis. It
 * stops when one component of the first handle's local rotation quaternion passes the open or
 * closed limit. RAISE and CLOSE mean moving and STABLE means at rest; opened changes only when a
 * movement finishes. Awake starts raising. open, close and toggle only pick a direction and play
 * the sound, and Update does the moving.
 */
using UnityEngine;

public class MovingRestraintController : MonoBehaviour, IRestraintController {
    
    public float rotationWhenOpened = 0.7f;        //global rotation values to get restraints up
    public float rotationWhenClosed = 0f;         //global rotation values to get restraints down
    public enum STATES {
        STABLE,
        RAISE,
        CLOSE
    }
    public STATES state;
    public float speed = 50f;
    public bool opened = true;
    public Transform[] handleTransforms;
    public Vector3 rotationAxis = new Vector3(1, 0, 0);
    /// <summary>
    /// -1 means Awake picks the index from rotationAxis.
    /// </summary>
    public int rotationIndexToCheck = -1; //often the largest index in rotationAxis

    AudioSource audioSource;

    public STATES getState() {
        return state;
    }

    // Use this for initialization
    void Awake() {
        if (rotationIndexToCheck == -1) {
            // Picks the first axis whose component is exactly 1. For example, (0,1,0) gives 1, and
            // any other vector without a 1 in x or y gives 2.
            rotationIndexToCheck = (rotationAxis[0] == 1) ? 0 : (rotationAxis[1] == 1) ? 1 : 2;
        }
        audioSource = GetComponent<AudioSource>();
        open();
        // opened is true straight away, even though the handles are still raising from their
        // starting pose.
        opened = true;
    }

    void Update() {

        if (state == STATES.STABLE) {
            return;
        }

        float angle = 0f;
        if (state == STATES.RAISE) {
            if (getRotationValue() < rotationWhenOpened) {
                // With speed 50 and a 0.02 s frame, this is 0.5 degrees per frame.
                angle = speed * Time.deltaTime / 2;
            } else {
                state = STATES.STABLE;
                opened = true;
            }
        } else if (state == STATES.CLOSE) {
            if (getRotationValue() > rotationWhenClosed) {
                angle = -speed * Time.deltaTime / 2;
            } else {
                opened = false;
                angle = 0;
                state = STATES.STABLE;
            }
        }
        rotateHandles(angle);
    }

    private float getRotationValue() {
        // The first handle is the reference, so it must be assigned even though other null entries
        // are skipped.
        return handleTransforms[0].localRotation[rotationIndexToCheck];
    }

    private void rotateHandles(float angle) {
        foreach (Transform handleTransform in handleTransforms) {
            if (handleTransform != null) {
                handleTransform.Rotate(rotationAxis * angle);
            }
        }
    }

    private void raise() {
        state = STATES.RAISE;
        // Needs an AudioSource on the same object.
        audioSource.Play();
    }

    private void closeRestraints() {
        state = STATES.CLOSE;
        audioSource.Play();
    }


    public void toggle() {
        if (state == STATES.RAISE) {
            close();
        } else if (state == STATES.CLOSE) {
            raise();
        } else if (state == STATES.STABLE) {
            if (isOpened()) {
                close();
            } else {
                raise();
            }
        }
        // Runs one step at once so the new direction takes effect in the same frame.
        this.Update();
    }

    public void close() {
        closeRestraints();
    }

    public bool isClosed() {
        return !opened && state == STATES.STABLE;
    }

    public bool isOpened() {
        return opened;
    }

    public void open() {
        raise();
    }

    public bool isOpening() {
        // opened stays true while raising from an open pose, so this reports opening only when
        // raising from closed.
        return state == STATES.RAISE && !isOpened();
    }

    public bool isClosing() {
        // In state CLOSE isClosed is always false, so this amounts to state == CLOSE.
        return state == STATES.CLOSE && !isClosed();
    }
}

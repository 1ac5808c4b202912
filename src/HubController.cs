/*
 * Raises and lowers a mast by rotating it a step each frame around rotationAxis. It stops when the
 * x component of its local rotation quaternion passes a limit, then rests in STABLE and records
 * whether it ended up raised. Awake starts it moving down. up, down and toggle only choose a
 * direction and restart the sound; Update does the moving.
 */
using UnityEngine;

public class HubController : MonoBehaviour {

    /// <summary>
    /// Both limits are compared with the quaternion's x component, not with degrees.
    /// </summary>
    public float rotationWhenUp = -0.1f;        //global rotation value to get mast up
    public float rotationWhenDown = 0f;         //global rotation value to get mast down
    public Vector3 rotationAxis = new Vector3(1, 0 ,0);
    public enum STATES {
        STABLE,
        UP,
        DOWN
    }
    public STATES state;
    public float speed = 50f;
    public AudioSource audioSource;

    private Transform myTransform;

    private bool _isUp;

    public STATES getState() {
        return state;
    }

    
	// Use this for initialization
	void Awake () {
        if (audioSource == null) {
            audioSource = this.audio;
        }
        myTransform = transform;
        // It starts heading down, and the sound that down() starts is stopped at once so the scene
        // opens quietly.
        down();
        if (audioSource != null) {
            audioSource.Stop();
        }
	}

    public virtual bool isUp {
        get {
            return _isUp;
        }
    }

    void Update() {

        if (state == STATES.STABLE) {
            return;
        }

        float angle = 0f;
        if (state == STATES.UP) {
            if (myTransform.localRotation.x > rotationWhenUp) {
                // With speed 50 and a 0.02 s frame, this is 0.5 degrees per frame, negative while
                // raising.
                angle = -speed * Time.deltaTime / 2;
            } else {
                state = STATES.STABLE;
                _isUp = true;
            }
        } else if (state == STATES.DOWN) {
            if (myTransform.localRotation.x < rotationWhenDown) {
                angle = speed * Time.deltaTime / 2;
            } else {
                _isUp = false;
                // The limit value itself is passed as a final rotation in degrees; with the
                // default 0 nothing more turns.
                angle = rotationWhenDown;
                state = STATES.STABLE;
            }
        }

        rotateMast(angle);
    }

    private void rotateMast(float angle) {
        myTransform.Rotate(rotationAxis * angle);
    }

    public void up() {
        state = STATES.UP;
        sound();
    }

    public void down() {
        state = STATES.DOWN;
        sound();
    }

    /// <summary>
    /// While moving, toggle reverses direction; while at rest it uses the recorded position.
    /// </summary>
    public void toggle() {
        if(state == STATES.UP) {
            down();
        } else if(state == STATES.DOWN) {
            up();
        } else if(state == STATES.STABLE) {
            if(_isUp) {
                down();
            } else {
                up();
            }
        }
    }

    public bool isGoingUp() {
        return state == STATES.UP;
    }

    public bool isGoingDown() {
        return state == STATES.DOWN;
    }

    /// <summary>
    /// Counts as safe only when the mast is not moving.
    /// </summary>
    public bool isSafe() {
        return state == STATES.STABLE;
    }


    public void sound() {
        if (audioSource != null) {
            audioSource.Stop();
            audioSource.Play();
        }
    }
}

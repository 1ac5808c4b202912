/*
 * Opens and closes restraints made of several transforms. Each transform has a GoKit tween that is
 * played forward or backward toward a configured angle on one Euler axis. Start builds the tweens,
 * keeps them after completion and opens at once. Update clears the closing flag once the first
 * tween has run back to its start, and acts on the DO_OPEN and DO_CLOSE switches.
 */
using UnityEngine;

public class ComplexMovingRestraintController : MonoBehaviour, IRestraintController {
    public Transform[] transforms;

    public int axisIndex = 1;
    /// <summary>
    /// Indexed per transform, so it needs at least as many entries as transforms.
    /// </summary>
    public float[] openedLocalEulers;

    private float[] closedLocalEulers;

    public float duration = 1;
    public GoTween[] openTweens;
    public bool opened = false;

    // Use this for initialization
	void Start () {
        closedLocalEulers = new float[transforms.Length];
        openTweens = new GoTween[transforms.Length];

        for (int i = 0; i < transforms.Length; i++) {
            closedLocalEulers[i] = transforms[i].localEulerAngles[axisIndex];

            Vector3 toOpenValue = Vector3.zero;
            // Only the chosen axis is set and the others stay zero. The true flag makes the tween
            // relative to the start rotation.
            toOpenValue[axisIndex] = openedLocalEulers[i];
            Debug.Log(toOpenValue);

            openTweens[i] = new GoTween(transforms[i], duration, new GoTweenConfig().localEulerAngles(toOpenValue, true).onComplete((agt) => {
                opened = true;
                opening = false;
            }));
            // Kept alive after finishing so the same tween can be replayed in either direction.
            openTweens[i].autoRemoveOnComplete = false;
            Go.addTween(openTweens[i]);
        }
        open();
	}


    //permanent tracking bool values (used in setups)
    public bool DO_OPEN = false;
    public bool DO_CLOSE = false;

    private bool opening = false;
    private bool closing = false;

    void Update() {
        // handling a few bool values
        if (closing && openTweens[0].totalElapsedTime == 0f) {
            this.opened = false;
            this.closing = false;
        }

        //used in setups
        if (DO_OPEN) {
            open();
            DO_OPEN = false;
        }
        if (DO_CLOSE) {
            close();
            DO_CLOSE = false;
        }
    }

    public void open() {
        for (int i = 0; i < transforms.Length; i++) {
            // Restarting and then jumping to the previous elapsed time lets a reopen during
            // closing continue from the current pose instead of snapping.
            float timeElapsed = openTweens[i].totalElapsedTime;
            openTweens[i].restart(true);
            openTweens[i].goToAndPlay(timeElapsed);
            openTweens[i].playForward();
            closing = false;

            //playSound
            opening = true;
            playSound();
        }
    }

    public void close() {
        for (int i = 0; i < transforms.Length; i++) {
            openTweens[i].playBackwards();

            closing = true;
            opening = false;

            playSound();
        }
    }

    public bool isOpened() {
        return opened && !closing;
    }

    public bool isClosed() {
        // Closed only when no movement is flagged and the last open has been undone.
        return !opened && !opening && !closing;
    }

    public bool isOpening() {
        return opening;
    }

    public bool isClosing() {
        return closing;
    }

    public void toggle() {
        if (isOpened()) {
            close();
        } else {
            open();
        }
    }

    private void playSound() {
        // Needs an AudioSource on the same object.
        audio.Play();
    }
}

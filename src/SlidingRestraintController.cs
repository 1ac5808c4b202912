/*
 * Slides restraint bars along one local position axis toward an open or closed value at constant
 * speed. It stops once the first bar is within 0.01 units of the target. RAISE and CLOSE mean
 * moving and STABLE means at rest; opened is set only on arrival. Awake starts opening. The public
 * calls pick a direction and play the sound, and Update moves the bars.
 */
using UnityEngine;

public class SlidingRestraintController : MonoBehaviour, IRestraintController {

    public Transform[] buegel;
    public int axisIndex = 0;

    public float openedValue;         //global values to get restraints opened
    public float closedValue;           //global values to get restraints closed

    /// <summary>
    /// Must be set above zero. With 0 the bars never move, and the state stays RAISE or CLOSE
    /// unless already within 0.01 of the target.
    /// </summary>
    public float speed = 0f;

    public bool opened = true;
    public enum STATES
    {
        STABLE,
        RAISE,
        CLOSE
    }
    public STATES state;
    AudioSource audioSource;

    public STATES getState()
    {
        return state;
    }


    // Use this for initialization
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        open();
        opened = true;
    }

    void Update()
    {

        if (state == STATES.STABLE)
        {
            return;
        }

        float diff = 0;
        float targetValue = 0;
        bool newOpenState = false;
        if (state == STATES.RAISE)
        {
            targetValue = openedValue;
            newOpenState = true;
        }
        else if (state == STATES.CLOSE)
        {
            targetValue = closedValue;
            newOpenState = false;
        }
        // For example, target 1.0 and position 0.2 give a diff of 0.8, so the bars move in the
        // positive direction.
        diff = targetValue - getLocalPosition();

        float diffAbs = Mathf.Abs(diff);
        if (diffAbs > 0.01f)
        {
            float sign = Mathf.Sign(diff);
            // Each frame moves speed × deltaTime, at most the distance left. Speed 0.5 at 0.02 s
            // gives 0.01 units.
            moveBuegel(sign * Mathf.Min(speed * Time.deltaTime, diffAbs));
        }
        else
        {
            opened = newOpenState;
            state = STATES.STABLE;
        }
    }

    private float getLocalPosition()
    {
        // The first bar is the reference, so it must be assigned.
        return buegel[0].localPosition[axisIndex];
    }

    private void moveBuegel(float val)
    {
        foreach (Transform b in buegel)
        {
            if (b != null)
            {
                Vector3 newPos = b.localPosition;
                // Every bar shifts by the same amount, so their relative offsets are kept.
                newPos[axisIndex] = newPos[axisIndex] + val;
                b.localPosition = newPos;
            }
        }
    }

    private void raise()
    {
        state = STATES.RAISE;
        audioSource.Play();
    }

    private void closeRestraints()
    {
        state = STATES.CLOSE;
        audioSource.Play();
    }


    public void toggle()
    {
        if (state == STATES.RAISE)
        {
            close();
        }
        else if (state == STATES.CLOSE)
        {
            raise();
        }
        else if (state == STATES.STABLE)
        {
            if (isOpened())
            {
                close();
            }
            else
            {
                raise();
            }
        }
        // Runs one step at once so the new direction applies this frame.
        this.Update();
    }

    public void close()
    {
        closeRestraints();
    }

    public bool isClosed()
    {
        return !opened && state == STATES.STABLE;
    }

    public bool isOpened()
    {
        return opened;
    }

    public void open()
    {
        raise();
    }

    public bool isOpening()
    {
        // opened stays true while raising from an open pose, so this is true only when opening
        // from closed.
        return state == STATES.RAISE && !isOpened();
    }

    public bool isClosing()
    {
        // In state CLOSE isClosed is always false, so this amounts to state == CLOSE.
        return state == STATES.CLOSE && !isClosed();
    }
}

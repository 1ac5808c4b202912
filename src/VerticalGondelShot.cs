using UnityEngine;

public class VerticalGondelShot : MonoBehaviour
{

    public float dropSpeed = 9.81f;
    public float maxSpeed;
    public float speedValue;

    public float maxHeight;

    public Transform target; // to make the script independet, for now it is a parameter

    public bool DO_SHOT;

    /// <summary>
    /// The lift.
    /// 
    /// To be set to true if the lift wants to go up, set to false if it wants go down.
    /// </summary>
    public bool lift;

    public float liftAcceleratorTweak = 0.5f;
    public float fallAcceleratorTweak = 2.0f;

    private bool is_active;

    private Vector3 initialPos;
    private AudioSource audioSource;
    private float liftAccelerator;
    private float fallAccelerator;

    public bool IsActive
    {
        get
        {
            return is_active;
        }
        private set
        {
            is_active = value;
        }
    }

    // Use this for initialization
    private void Start()
    {
        if (target == null)
        {
            target = transform;
        }

        initialPos = target.position;

        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    private void Update()
    {
        float heightPercentage = getHeightPercentage();
        bool shouldStopMovementAudio = false;

        if (lift)
        {
            if (audioSource != null && !audioSource.isPlaying)
            {
                audioSource.Play();
            }

            fallAccelerator = Mathf.Max(fallAccelerator - Time.deltaTime * fallAcceleratorTweak, 0.0f);
            liftAccelerator = Mathf.Min(liftAccelerator + Time.deltaTime * liftAcceleratorTweak, 1.0f);

            if (heightPercentage > 0.8f)
            {
                float tweak = (1.0f - heightPercentage) / 0.2f;
                liftAccelerator = tweak * 0.9f + 0.1f;
            }

            if (heightPercentage > 0.95f)
            {
                shouldStopMovementAudio = true;
            }
        }
        else
        {
            shouldStopMovementAudio = true;

            fallAccelerator = Mathf.Min(fallAccelerator + Time.deltaTime * fallAcceleratorTweak, 1.0f);
            liftAccelerator = Mathf.Max(liftAccelerator - Time.deltaTime * liftAcceleratorTweak, 0.0f);

            if (heightPercentage < 0.2f)
            {
                float tweak = heightPercentage / 0.2f;
                fallAccelerator = tweak * 0.9f + 0.1f;
            }
        }

        if(shouldStopMovementAudio && audioSource != null && audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        doLift();
        doFall();
        clampPosition();
    }

    private void doLift()
    {
        target.Translate(Vector3.up * getShotSpeed() * Time.deltaTime * liftAccelerator);
    }

    private void doFall()
    {
        target.Translate(Vector3.down * dropSpeed * Time.deltaTime * fallAccelerator);
    }

    /// <summary>
    /// Clamps the position, so that the object doesnt go the start or height cap,
    /// for example by large delta time values.
    /// </summary>
    private void clampPosition()
    {
        float yPos = Mathf.Clamp(target.position.y, initialPos.y, initialPos.y + maxHeight);
        Vector3 newPos = target.position;
        newPos.y = yPos;
        target.position = newPos;
    }

    public float getHeightPercentage()
    {
        float initialHeight = initialPos.y;
        return ((target.position.y - initialHeight) / maxHeight);
    }

    private float getShotSpeed()
    {
        return speedValue * maxSpeed;
    }
}

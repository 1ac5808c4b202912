/*
 * Moves a transform along local Y between yPositionDown and yPositionUp toward targetPercentage, a
 * 0..1 fraction of that range, and plays a sound whenever the target changes. Each physics step
 * moves speed units per second toward the target and clamps the position to the bounds.
 */
using UnityEngine;
using System.Collections;

public class AdjustableVerticalHubController : MonoBehaviour
{
    public float targetPercentage;
    public float yPositionDown = 0.875f;
    public float yPositionUp = 3.8f;
    public float speed = 1f;
    public bool doPitch = true;

    private Transform myTransform;
    private AudioSource audioSource;

    private float lastSoundPercentage = 0;

    private void Awake()
    {
        myTransform = transform;
        audioSource = audio;
    }

    private void FixedUpdate()
    {
        Vector3 newPos = myTransform.localPosition;
        float progress = getProgress();
        // Within 0.005 of the target no step is taken, e.g. target 0.5 and progress 0.497 leave
        // the position unchanged.
        bool reachedTargetPercentage = Mathf.Abs(targetPercentage - progress)<0.005f;
        if (targetPercentage > progress && !reachedTargetPercentage)
        {
            newPos.y += speed * Time.fixedDeltaTime;
        }
        else if (targetPercentage < progress && !reachedTargetPercentage)
        {
            newPos.y -= speed * Time.fixedDeltaTime;
        }
        newPos.y = Mathf.Clamp(newPos.y, yPositionDown, yPositionUp);
        myTransform.localPosition = newPos;

        // Sound starts once per target change, not on every step.
        if (targetPercentage != lastSoundPercentage)
        {
            sound();
            lastSoundPercentage = targetPercentage;
        }
    }

    public float getProgress() { 
        if (myTransform == null)
        {
            return 0f;
        }
        // With the default bounds, y 2.3375 gives (2.3375 - 0.875) / 2.925 = 0.5.
        return (myTransform.localPosition.y - yPositionDown) / (yPositionUp - yPositionDown);
    }

    private void sound()
    {
        if (audioSource != null)
        {
            audioSource.Stop();
            if (doPitch)
            {
                audioSource.pitch = MathfX.calculatePitch(remainingDistance(), speed, audioSource.clip.length);
            }
            audioSource.Play();
            // Without pitch adjustment, the clip is stopped after the time the hub needs to cover
            // the remaining distance.
            if (!doPitch)
            {
                StartCoroutine(stopPlaying());
            }
        }
    }

    private float remainingDistance()
    {
        // Example: target 0.5 from y 0.875 gives |2.3375 - 0.875| = 1.4625, which at speed 1 is a
        // 1.4625 s wait.
        return Mathf.Abs(Mathf.Lerp(yPositionDown, yPositionUp, targetPercentage)-myTransform.localPosition.y);
    }

    private IEnumerator stopPlaying()
    {
        yield return new WaitForSeconds(remainingDistance() / speed);
        audioSource.Stop();
    }
}

/*
 * Shows and hides riders. By default it scales them with GoKit tweens; when physicPersons is set,
 * it deactivates and reactivates their game objects after a delay. Start hides everyone, then
 * plops them in after 3 to 23 seconds. rideGotOpened plops them out and, four seconds later,
 * starts plopping them back in. Instance finds the scene's controller on first use.
 */
using UnityEngine;
using System.Collections;

public class PeopleController : MonoBehaviour {

    private static PeopleController _instance;

    public static PeopleController Instance {
        get {
            if (_instance == null) {
                // Caches the first controller found in the scene. It stays null if there is none.
                _instance = FindObjectOfType(typeof(PeopleController)) as PeopleController;
            }
            return _instance;
        }
    }

    /// <summary>
    /// The first rider's scale is used as the shown scale for every rider.
    /// </summary>
    private Vector3 initalScale = Vector3.one;

    public bool physicPersons = false;

    public Transform[] peopleInRide;
    /// <summary>
    /// One flag shared by all riders holds the last value passed to setActive, and
    /// setAllPeopleActivated applies it to everyone.
    /// </summary>
    private bool shouldBeActive = true;


    // Use this for initialization
    void Start() {
        if (this.peopleInRide.Length > 0) {
            initalScale = this.peopleInRide[0].localScale;
        }

        foreachPeople((t) => {
            if (physicPersons) {
                setActive(t, false);
            } else {
                t.localScale = Vector3.zero;
            }
        });

        // Each rider gets its own delay of 3 seconds plus a random 0 to 20.
        this.startShowingPeople(3, 20);
    }

    public void rideGotOpened() {
        this.stopShowingPeople();
        StartCoroutine(waitAndStartShowing());
    }

    IEnumerator waitAndStartShowing() {
        yield return new WaitForSeconds(4);
        // Runs four seconds after plopping out. Each rider then waits 4 plus a random 0 to 10
        // seconds.
        this.startShowingPeople(4, 10);
    }

    public void setAllPeopleActivated(bool b) {
        foreachPeople((t) => {
            t.gameObject.SetActive(shouldBeActive && b);
        });
    }

    public void startShowingPeople(float staticDelay = 0, float dynamicDelay = 1) {
        foreachPeople((t) => {
            plopInPerson(t, staticDelay, dynamicDelay);
        });
    }

    public void stopShowingPeople() {
        foreachPeople(plopOutPerson);
    }

    private void plopInPerson(Transform t, float staticDelay = 0, float maxRandDelay = 3) {
        float delay = staticDelay + UnityEngine.Random.Range(0f, maxRandDelay);
        // Removes any running plop tween on this rider so an in and an out never compete.
        Go.killAllTweensWithTarget(t);

        if (physicPersons) {
            // The tween only serves as a timer, so the rider appears after the delay plus 0.5
            // seconds.
            Go.to(t, 0.5f, new GoTweenConfig().setDelay(delay).onComplete((agt) => {
                    this.setActive(t, true);
                })
            );
        } else {
            Go.to(t, 0.5f,  new GoTweenConfig().setEaseType(GoEaseType.ElasticOut).scale(initalScale, false).setDelay(delay)
            );
        }
    }

    private void plopOutPerson(Transform t) {
        // The integer Range excludes its maximum, so this delay is 2 or 3 seconds.
        float delay = 2 + UnityEngine.Random.Range(0, 2);
        Go.killAllTweensWithTarget(t);

        if (physicPersons) {
            Go.to(t, 0.5f, new GoTweenConfig().setDelay(delay).onComplete((agt) => {
                this.setActive(t, false);
            })
            );
        } else {

            Vector3 toScale = initalScale;
            // Only x and y shrink to zero; z keeps the shown value.
            toScale.Set(0, 0, toScale.z);
            Go.to(t, 0.5f,  new GoTweenConfig().setEaseType(GoEaseType.ElasticInOut).scale(toScale, false).setDelay(delay)
            );
        }
    }

    private void setActive(Transform t, bool active) {
        shouldBeActive = active;
        // A rider is shown only if it should be active and
        // SettingsController.instance.isPassengers() also returns true.
        t.gameObject.SetActive(SettingsController.instance.isPassengers() && active);
    }

    private void foreachPeople(System.Action<Transform> a) {
        foreach (Transform t in peopleInRide) {
            a(t);
        }
    }
}

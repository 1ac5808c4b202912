/*
 * Tracks session and lifetime ride time and loop counts for the object named "Gondel". The stats
 * are written to PlayerPrefs every frame, and the session counters reset when the app pauses.
 * Loops are detected by a two-state check on the gondola's local rotation.
 */
using UnityEngine;

public class TopSpinStatus : MonoBehaviour {

  /// <summary>
  /// 1 means armed after the gondola was seen near level; 0 means waiting for it to return near
  /// level.
  /// </summary>
  private int loopZustand = 1;

  public int loops;
  public int allLoops;
  public int avgLoops;
  private bool firstRun;
  private bool loadedStats;

  public float rideTime;
  public float overallTime;

  private GameObject gondel;
  private float possibleLoopStartTime;

  public event System.Action OnLoopsIncreased;

  void Awake() {
    gondel = GameObject.Find("Gondel");
    loadStats ();
  }

  void OnApplicationPause (bool pause)
  {
    if (pause && loadedStats)
      saveStats(true);
  }

  void loadStats () {
    if (!PlayerPrefs.HasKey("tspin_overallTime")) {
      PlayerPrefs.SetFloat("tspin_overallTime", 0);
      PlayerPrefs.SetInt("tspin_avgLoops", 0);
      PlayerPrefs.SetInt("tspin_overallLoops", 0);
      firstRun = true;
    }
    avgLoops = PlayerPrefs.GetInt("tspin_avgLoops");
    overallTime = PlayerPrefs.GetFloat("tspin_overallTime");
    allLoops = PlayerPrefs.GetInt("tspin_overallLoops");

    loadedStats = true;
  }

  void saveStats (bool clear) {
    PlayerPrefs.SetFloat("tspin_overallTime", overallTime);
    PlayerPrefs.SetInt("tspin_overallLoops", allLoops);
    // Integer running average: an average of 4 and 7 session loops gives (4+7)/2 = 5. On the first
    // run, the session count is stored directly.
    PlayerPrefs.SetInt("tspin_avgLoops", (firstRun ? loops : (avgLoops + loops) / 2));
    if (clear) {
      avgLoops = PlayerPrefs.GetInt("tspin_avgLoops");
      firstRun = false;
      loops = 0;
      rideTime = 0;
    }
  }

  void Update()
	{
    incRideTime ();
    checkLoops ();
	}

  void incRideTime () {
    rideTime += Time.deltaTime;
    overallTime += Time.deltaTime;

    saveStats(false);
  }

  void checkLoops () {
    float rotX = gondel.transform.localRotation.x;
    if (loopZustand == 1) {  
      if (Time.realtimeSinceStartup - possibleLoopStartTime < 3f) {
        // A loop counts when the quaternion x component passes ±0.995 (near upside down about x)
        // within 3 real seconds of arming; otherwise the check disarms.
        if (rotX > 0.995 || rotX < -0.995) {
          incLoops();
          loopZustand = 0;
        }
      } else {
        loopZustand = 0;
      }
    } else if (loopZustand == 0) {
      if (rotX < 0.1 && rotX > -0.1) {
        loopZustand = 1;
        possibleLoopStartTime = Time.realtimeSinceStartup;
      }
    }
  }

  void incLoops () {
    loops++;
    allLoops++;
    if (firstRun) {
      avgLoops = loops;
    }
    if (OnLoopsIncreased != null)
      OnLoopsIncreased();
  }

}

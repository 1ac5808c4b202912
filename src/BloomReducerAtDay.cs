/*
 * Scales bloom intensity down as the day/night target rises. The change is applied again whenever
 * the target changes or the active camera switches.
 */
using UnityEngine;

public class BloomReducerAtDay : MonoBehaviour {

	private DayNight dayNight;
	private MobileBloomC currBloom;
	private CameraChange camChange;
	private float initialBloomSetting;
	
	/// <summary>
	/// Starting at -1 means the first Update always sees a difference and applies the bloom.
	/// </summary>
	private float lastDayNightVal = -1.0f;

	// Use this for initialization
	void Start () {
		dayNight = FindObjectOfType (typeof(DayNight)) as DayNight; 
		camChange = FindObjectOfType (typeof(CameraChange)) as CameraChange; 
		camChange.OnCameraChange += HandleCamChangeOnCameraChange;
		currBloom = FindObjectOfType (typeof(MobileBloomC)) as MobileBloomC;
		// The intensity found at start is the full-strength baseline; later values are fractions
		// of it.
		initialBloomSetting = currBloom.intensity;
	}

	void HandleCamChangeOnCameraChange (Camera obj)
	{
		// The new camera may have no bloom component; currBloom is then null and adjustBloom skips
		// it.
		currBloom = obj.GetComponent<MobileBloomC>();
		adjustBloom ();
	}
	
	// Update is called once per frame
	void Update () {
		if (dayNight.moveToVal != lastDayNightVal) {
			lastDayNightVal = dayNight.moveToVal;
			adjustBloom();
		}
	}
	
	void adjustBloom(){
		if (currBloom != null) {
			// Uses the target, not the current val, so the change is immediate. Example: a target
			// of 0.25 gives 75 percent of the baseline, and a target of 1 gives zero.
			currBloom.intensity = (1.0f - lastDayNightVal) * initialBloomSetting;
		}
	}

}

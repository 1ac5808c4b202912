/*
 * Measures the average frame rate over seven seconds and lowers graphics through
 * SettingsController: below 15 fps half resolution, below 25 bloom off, otherwise no change. A
 * PlayerPrefs flag records that the check ran, and Awake destroys the object on later runs.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour
{

	float timeleft = observingInSeconds;
	float accum = 0; // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval

	private static float observingInSeconds = 7;

	private bool setQualityInUpdate = false;

	private void Awake()
	{
		// Destroys the whole GameObject, not just this component.
		if (PlayerPrefs.HasKey("quality_manager_check"))
		{
			Destroy(this.gameObject);
		}
	}

	void Update()
	{
		if (!setQualityInUpdate)
		{
			// Update interval
			timeleft -= Time.deltaTime;
			// Adds the frame's rate scaled by timeScale; at 30 fps and timeScale 1, deltaTime
			// 0.0333 adds 30, so after 210 frames accum / frames gives 30.
			accum += Time.timeScale / Time.deltaTime;
			frames++;
			// Interval ended - pick quality and start new interval
			if (timeleft <= 0.0)
			{
				float fps = accum / frames;
				Debug.Log(fps);


				if (fps < 15)
				{
					SetQuality(2);
				}
				else if (fps < 25)
				{
					SetQuality(1);
				}
				else
				{
					SetQuality(0);
				}

				setQualityInUpdate = true;

				saveQualityChecked();
				
				timeleft = observingInSeconds;
				accum = 0.0F;
				frames = 0;
			}
		}
	}

	private void saveQualityChecked()
	{
		PlayerPrefs.SetInt("quality_manager_check", 1);
	}

	private void SetQuality(int level)
	{
		Debug.Log("Set quality: " + level);
		if (level == 2)
		{
			SettingsController.instance.setHalfResolution(true);
		}
		else if (level == 1)
		{
			SettingsController.instance.setBloom(false);	
		}
	}
}

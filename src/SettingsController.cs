/*
 * Stores five user settings in PlayerPrefs and applies them to the running scene: volume,
 * passenger visibility, camera bloom, half resolution and environment objects. Each setter writes
 * its key and at once calls the matching enforce method, which reads the value back through its
 * getter; Start enforces all five. The accessor finds or creates the component, so QualityManager
 * can change settings even when no instance was placed in the scene.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour {

	#region Singleton
	private static SettingsController _instance;
	
	public static SettingsController instance
	{
		get 
		{
			// Unity's overloaded bool test also treats a destroyed instance as missing, so it is
			// looked up again.
			if(!_instance)
			{
				_instance = FindObjectOfType(typeof(SettingsController)) as SettingsController;
			
				if(!_instance)
				{
					GameObject container = new GameObject("SettingsController");
					_instance = container.AddComponent<SettingsController>();
				}
			}
		
			return _instance;
		}
	}
	#endregion


	private static readonly string volumeKey = "settings_volume";
	private static readonly string passengersKey = "settings_passengers";
	private static readonly string bloomKey = "settings_bloom";
	private static readonly string halfResolutionKey = "settings_halfresolution";
	private static readonly string enviormentKey = "settings_enviorment";

	private GameObject[] enviormentalObjects = null;

	
	void Start()
	{
		enforceSettings();
	}
	
	public void setVolume(float val)
	{
		PlayerPrefs.SetFloat(volumeKey,val);
		enforceVolume();
	}

	public void setPassengers(bool val)
	{
		PlayerPrefs.SetInt(passengersKey,val ? 1 : 0 );
		enforcePassengers();
	}

	public void setBloom(bool val)
	{
		PlayerPrefs.SetInt(bloomKey,val ? 1 : 0 );
		enforceBloom();
	}

	public void setHalfResolution(bool val)
	{
		PlayerPrefs.SetInt(halfResolutionKey,val ? 1 : 0 );
		enforceHalfResolution();
	}

	public void setEnviorment(bool val)
	{
		PlayerPrefs.SetInt(enviormentKey,val ? 1 : 0 );
		enforceEnviorment();
	}

	/// <summary>
	/// Defaults apply until a setter runs: volume 1, passengers, bloom and environment on, half
	/// resolution off.
	/// </summary>
	public float getVolume()
	{
		return PlayerPrefs.GetFloat(volumeKey,1);
	}

	public bool isPassengers()
	{
		return PlayerPrefs.GetInt(passengersKey,1) == 1 ;
	}

	public bool isBloom()
	{
		return PlayerPrefs.GetInt(bloomKey,1) == 1 ;
	}

	public bool isHalfResolution()
	{
		return PlayerPrefs.GetInt(halfResolutionKey,0) == 1 ;
	}

	public bool isEnviorment()
	{
		return PlayerPrefs.GetInt(enviormentKey,1) == 1 ;
	}

	private void enforceSettings()
	{
		enforceVolume();
		enforcePassengers();
		enforceBloom();
		enforceHalfResolution();
		enforceEnviorment();
	}

	private void enforceVolume()
	{
		float vol = getVolume();

		AudioListener.volume = vol;

	}

	private void enforcePassengers()
	{
		bool show = isPassengers();

		//charcter on rides
		if (PeopleController.Instance != null)
		{
			PeopleController.Instance.setAllPeopleActivated(show);
		}

		//characters in queue/station
		QueuePeopleController qpc = FindObjectOfType(typeof(QueuePeopleController)) as QueuePeopleController;


		if (qpc != null)
		{
			qpc.setActive(show);
		}

	}

	private void enforceBloom()
	{
		bool mobileBloom = isBloom();

		CameraChange camchange = FindObjectOfType(typeof(CameraChange)) as CameraChange;
		if (camchange != null)
		{
			// Copies the portrait camera list into a new List so the landscape cameras can be
			// appended without changing CameraChange's own collection.
			var allCams = new System.Collections.Generic.List<Camera>(camchange.cameras);
			allCams.AddRange(camchange.landscapeCameras);

			foreach (Camera cam in allCams)
			{
				// Null entries are skipped, and cameras without MobileBloomC are left untouched.
				if (cam != null)
				{
					MobileBloomC bloom = cam.GetComponent<MobileBloomC>();
					if (bloom != null)
					{
						bloom.enabled = mobileBloom;
					}
				}
			}
		}


	}


	private void enforceHalfResolution()
	{
		bool res = isHalfResolution();

		if (res)
		{
			ScreenManager.instance.SetResolution(0.5f,0.5f);
		}
		else
		{
			ScreenManager.instance.SetResolution(1,1);
		}
	}

	private void enforceEnviorment()
	{
		bool active = isEnviorment();

		// The tagged objects are found once and cached, because the tag search returns only active
		// objects, so after they are deactivated a new search could not find them to turn back on;
		// objects tagged later are not affected.
		if (enviormentalObjects == null)
		{
			enviormentalObjects = GameObject.FindGameObjectsWithTag("enviorment");
		}

		foreach(GameObject go in enviormentalObjects)
		{
			go.SetActive(active);
		}
		
	}
	
}

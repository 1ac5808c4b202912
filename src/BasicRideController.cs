/*
 * Abstract base for a ride controller. Start gathers the scene's camera, light, running-light,
 * day/night and fog objects, and the class exposes them through pass-through methods, so other
 * code can operate a ride through one object returned by findCurrentInstance. Subclasses must
 * report isParked and isInInitialState and may put per-frame logic in customUpdate, which Update
 * calls. Each helper is looked up with FindObjectOfType, so a helper the scene lacks stays null
 * and calls routed to it would raise NullReferenceException.
 */
using UnityEngine;

public abstract class BasicRideController : MonoBehaviour {
	
	public static BasicRideController findCurrentInstance(){
		// Returns the first active instance of any subclass, or null.
		return FindObjectOfType(typeof(BasicRideController)) as BasicRideController;
	}
	
	
	/// <summary>
	/// Start is protected and not virtual, so a subclass that declares its own Start must call
	/// base.Start() or none of these lookups happen.
	/// </summary>
	protected void Start()
	{
		cameraChange = FindObjectOfType(typeof(CameraChange)) as CameraChange;
		lightController = FindObjectOfType(typeof(LightController)) as LightController;
		lauflichtController = FindObjectOfType(typeof(LauflichtController)) as LauflichtController;
		dayNight = FindObjectOfType(typeof(DayNight)) as DayNight;
		
		// An AudioSource assigned in the inspector takes precedence; otherwise the one on this
		// object is used.
		if(hornAudioSource==null)
		{
			hornAudioSource = GetComponent<AudioSource>();
		}
		
		if(fogEmitter==null)
		{
			// Falls back to the first ParticleEmitter found in the scene.
			fogEmitter = FindObjectOfType(typeof(ParticleEmitter)) as ParticleEmitter;
		}
	}
	
	public void setDayNight(float val)
	{
		// This sets the value DayNight moves toward, not its current value; getDayNight returns
		// that same target.
		dayNight.moveToVal = val;	
	}
	
	public float getDayNight()
	{
		return dayNight.moveToVal;	
	}
	
	public void activateHorn(){
		hornAudioSource.Play();
	}
	
	public void deactivateHorn(){
		hornAudioSource.Stop();
	}
	
	public void toggleFog()
	{
		if(fogActivated())
		{
		    setFogActivity(false);
		}else{
		    setFogActivity(true);
		}
	}
	
	public void setFogActivity(bool active)
	{
		fogEmitter.emit = active;
	}
	
	public bool fogActivated()
	{
		return fogEmitter.emit;
	}
	
	
	public AudioSource hornAudioSource;
	public ParticleEmitter fogEmitter;
	
	public abstract bool isParked();
	public abstract bool isInInitialState();
	
	
	CameraChange cameraChange;
	LightController lightController;
	LauflichtController lauflichtController;
	DayNight dayNight;
	
	// Lauflichter
	
	public void togglePauseOfAllLauflichter()
	{
		lauflichtController.togglePauseOfAllLauflichter();		
	}
	
	public void togglePauseOfLauflichterOfGroup(int groupNum)
	{
		lauflichtController.togglePauseOfLauflichterOfGroup(groupNum);			
	}
	
	public bool isLaufLichterGroupOn(int groupNum)
	{
		return lauflichtController.groupIsOn(groupNum);	
	}

	// Camera
	
	public void activateCamera(int i)
	{
		cameraChange.activateCam(i);	
	}
	
	public int camIndex()
	{
		return cameraChange.currentCam;	
	}
	
	// Lights
	
	public void disableLights()
	{
		// Strobe mode is cleared before the lights are disabled.
		lightController.strobeMode = false;
		lightController.disableLights();
	}
	
	public void chooseLightColor(int i)
	{
		// Choosing a fixed colour pauses fading, so fadeModeOn returns false afterwards until
		// activateFading is called.
		lightController.pause = true;
		lightController.chooseColor(i);
	}
	
	public int getLightColor()
	{
		return lightController.getCurrentColor();
	}
	
	public void activateStrobe()
	{
		lightController.strobeMode = true;
	}
	
	public bool strobeActivated()
	{
		return lightController.strobeMode;
	}
	
	public void activateFading(bool hard)
	{
		lightController.activateFading(hard);
	}
	
	public bool fadeModeOn()
	{
		return !lightController.pause;	
	}
	
	public bool isFadingHard()
	{
		return lightController.hardFading;
	}

	void Update()
	{
		customUpdate();
	}
	
	/// <summary>
	/// Hook for subclasses, called once per frame from Update; empty by default.
	/// </summary>
	protected virtual void customUpdate(){}
}

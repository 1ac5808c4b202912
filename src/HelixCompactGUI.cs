/*
 * Connects the compact Helix controls to HelixRideController. Each frame, Update pushes the three
 * slider values into the controller and fills the status bars from the motors. The isParking flag
 * is set by the park button and cleared by the first slider event. While it is set, Update stops
 * overriding the motors so they can park. That first event also re-syncs the other sliders from
 * the controller.
 */
using UnityEngine;

public class HelixCompactGUI : BasicCompactRideGUI {

    public HelixRideController helixController;

    public SnappingSlider dreherMotorSlider;
    public SnappingSlider gondelMotorSlider;
    public SnappingSlider hubMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public SteppedSnappingSlider lauflichtSlider;
    public tk2dUIItem parkButton;

    /// <summary>
    /// True from a park click until the next slider OnValueChanged event. While true, Update sends
    /// no slider values, so park mode can bring the motors down.
    /// </summary>
    private bool isParking = false;

    public AdjustableUIProgressBar engine1status;
    public AdjustableUIProgressBar engine2status;
    public AdjustableUIProgressBar engine3status;


    // Use this for initialization
	void Awake () {
		// Replaces any controller assigned in the inspector with the one found in the scene.
		helixController = FindObjectOfType(typeof(HelixRideController)) as HelixRideController;
        this.initializeToggles();
        this.registerEvents();
	}
	
	// Update is called once per frame
	void Update () {

        if (!isParking)
        {
            // The rotation slider maps to a factor from 0 to 1, and the gondola slider to -1..1 so
            // both directions are possible. The hub slider's value is passed on unchanged.
            helixController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(0, 1, dreherMotorSlider.Value));
            helixController.setSpeedFactorOfGondel(FRSGUIHelper.CalcFactorValueToApply(-1, 1, gondelMotorSlider.Value));
            helixController.setHubFactor(hubMotorSlider.Value);
        }
        
        // The bars are filled every frame, even while parking. Two read the motors' factors with
        // target false, and the third reads the hub factor.
        this.engine1status.Value = this.helixController.dreherMotorController.getSpeedFactor(false);
        this.engine2status.Value = this.helixController.getTargetSpeedOfGondels(false);
        this.engine3status.Value = this.helixController.getHubFactor();
	}

    private void initializeToggles()
    {
        this.restraintToggle.IsOn = false;
    }

    private void registerEvents()
    {
        this.restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        this.lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
        this.parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;

        this.dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
        this.gondelMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
        this.hubMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
    }

    /// <summary>
    /// Any slider change ends parking. The moved slider is passed as exceptFrom, so it keeps the
    /// value just chosen while the others take the controller's values.
    /// </summary>
    void HandleSliderOnScrollStopsParking(SnappingSlider obj)
    {
        if (this.isParking)
        {
            // one sliders overtake values means the other sliders also moved...(the user didnt scroll)
            overtakeSliderValues(obj);
        }
        this.isParking = false;
    }

    /// <summary>
    /// park() only acts when movement is allowed, but isParking is set either way. Slider input
    /// stays ignored until a slider changes.
    /// </summary>
    void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        helixController.park();
        isParking = true;
    }

    /// <summary>
    /// setRestraints may leave the restraints unchanged, for example when the ride is not parked.
    /// The toggle is then set to the controller's real state.
    /// </summary>
    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        helixController.setRestraints(obj.IsOn);
        // Detached while IsOn is corrected, so that any OnToggle the setter raises does not call
        // setRestraints a second time.
        obj.OnToggle -= HandleRestraintToggleOnToggle;
        obj.IsOn = helixController.restraintsAreClosingOrClosed();
        obj.OnToggle += HandleRestraintToggleOnToggle;
    }

    private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
    {
        // Each state name selects one running-light group by index. Unknown states do nothing.
        switch (obj.CurrentState)
        {
            case "running_lights_all":
                helixController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_seats":
                helixController.togglePauseOfLauflichterOfGroup(0);
                break;
            case "running_lights_gondels":
                helixController.togglePauseOfLauflichterOfGroup(1);
                break;
            case "running_lights_turner":
                helixController.togglePauseOfLauflichterOfGroup(2);
                break;
            case "running_lights_back":
                helixController.togglePauseOfLauflichterOfGroup(3);
                break;
        }
    }

    protected override void customOvertakeRideStatus()
    {
        // overtake slider values first - helixController needs to be update first
        overtakeSliderValues(null);

        this.restraintToggle.setIsOnWithoutEvents(this.helixController.restraintsAreClosingOrClosed());


    }

    /// <summary>
    /// Controller factors are converted back to slider positions over the same ranges Update uses:
    /// 0..1 for rotation and -1..1 for the gondolas. exceptFrom is passed on for every slider.
    /// </summary>
    private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
    {
        FRSGUIHelper.overtakeSliderValue(dreherMotorSlider,
            FRSGUIHelper.calcScrollbarValueToApply(0f, 1f, helixController.getDreherSpeedFactor()), exceptFrom);
        FRSGUIHelper.overtakeSliderValue(gondelMotorSlider,
            FRSGUIHelper.calcScrollbarValueToApply(-1f, 1f, helixController.getTargetSpeedOfGondels(true)), exceptFrom);
        FRSGUIHelper.overtakeSliderValue(hubMotorSlider, helixController.getHubFactor(), exceptFrom);
    }
}

/*
 * Connects the compact Hully Gully controls to HullyGullyRideController. Update sends the rotation
 * and gondola sliders as -1..1 factors and the hub slider unchanged, then fills the status bars
 * from the motors. isParking is set by the park button and stops those writes until the next
 * slider event. That event first re-syncs the other sliders from the controller.
 * customOvertakeRideStatus syncs all sliders and the restraint toggle.
 */
using UnityEngine;

public class HullyGullyCompactGUI : BasicCompactRideGUI {

    public HullyGullyRideController hullyGullyController;

    public SnappingSlider dreherMotorSlider;
    public SnappingSlider gondelMotorSlider;
    public SnappingSlider hubMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public SteppedSnappingSlider lauflichtSlider;
    public tk2dUIItem parkButton;

    /// <summary>
    /// True from a park click until the next slider OnValueChanged, which keeps Update from
    /// overriding park mode.
    /// </summary>
    private bool isParking = false;

    public AdjustableUIProgressBar engine1status;
    public AdjustableUIProgressBar engine2status;
    public AdjustableUIProgressBar engine3status;


    // Use this for initialization
	void Awake () {
		// Replaces any inspector-assigned controller with the one found in the scene.
		hullyGullyController = FindObjectOfType(typeof(HullyGullyRideController)) as HullyGullyRideController;
        this.initializeToggles();
        this.registerEvents();
	}
	
	// Update is called once per frame
	void Update () {

        if (!isParking)
        {
            hullyGullyController.setDreherSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1, 1, dreherMotorSlider.Value));
            hullyGullyController.setSpeedFactorOfGondel(FRSGUIHelper.CalcFactorValueToApply(-1, 1, gondelMotorSlider.Value));
            hullyGullyController.setHubFactor(hubMotorSlider.Value);
        }

        this.engine1status.Value = this.hullyGullyController.dreherMotorController.getSpeedFactor(false);
        // The gondola bar reads through getTargetSpeedOfGondels. That call removes the amount the
        // controller adds for the rotation motor, so the bar shows the gondola value in slider
        // terms.
        this.engine2status.Value = this.hullyGullyController.getTargetSpeedOfGondels(false);
        this.engine3status.Value = this.hullyGullyController.getHubFactor();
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
    /// The moved slider is excluded so it keeps its new value. The others jump to where parking
    /// left the motors.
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
    /// isParking is set even when park() does nothing because the restraints are fully open.
    /// </summary>
    void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        this.hullyGullyController.park();
        this.isParking = true;
    }

    /// <summary>
    /// Writes back the controller's actual restraint state. The handler is detached so that any
    /// OnToggle raised by setting IsOn does not call setRestraints again.
    /// </summary>
    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        hullyGullyController.setRestraints(obj.IsOn);
        obj.OnToggle -= HandleRestraintToggleOnToggle;
        obj.IsOn = hullyGullyController.restraintsAreClosingOrClosed();
        obj.OnToggle += HandleRestraintToggleOnToggle;

    }

    private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
    {
        // Only all lights or group 0 can be paused from here, and other states are ignored.
        switch (obj.CurrentState)
        {
            case "running_lights_all":
                hullyGullyController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_gondel":
                hullyGullyController.togglePauseOfLauflichterOfGroup(0);
                break;
        }
    }

    protected override void customOvertakeRideStatus()
    {
        // overtake slider values first - hullyGullyController needs to be update first
        overtakeSliderValues(null);

        this.restraintToggle.setIsOnWithoutEvents(hullyGullyController.restraintsAreClosingOrClosed());

    }

    /// <summary>
    /// Sliders are set from the controller over the same ranges Update uses. The gondola value
    /// comes through getTargetSpeedOfGondels(true), so the rotation compensation is removed again.
    /// </summary>
    private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
    {
        FRSGUIHelper.overtakeSliderValue(dreherMotorSlider,
            FRSGUIHelper.calcScrollbarValueToApply(-1f, 1f, hullyGullyController.getDreherSpeedFactor()), exceptFrom);
        FRSGUIHelper.overtakeSliderValue(gondelMotorSlider,
            FRSGUIHelper.calcScrollbarValueToApply(-1f, 1f, hullyGullyController.getTargetSpeedOfGondels(true)), exceptFrom);
        FRSGUIHelper.overtakeSliderValue(hubMotorSlider, hullyGullyController.getHubFactor(), exceptFrom);    
    }
}

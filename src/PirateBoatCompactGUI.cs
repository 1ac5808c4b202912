/*
 * Compact controls for the pirate boat: a snapping slider sets the main motor, a toggle moves the
 * restraints, a stepped slider pauses running lights, a park button stops the swing, and a
 * progress bar shows the motor factor. Update feeds the slider into the controller each frame
 * unless parking is in progress. Parking lasts from the park click until the slider is moved
 * again. On that move, overtakeSliderValues runs with the slider passed as exceptFrom before
 * parking ends. customOvertakeRideStatus syncs the slider and restraint toggle from the
 * controller.
 */
using UnityEngine;

public class PirateBoatCompactGUI : BasicCompactRideGUI
{
    private PirateBoatController pirateBoatController;
    public SnappingSlider hauptMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public SteppedSnappingSlider lauflichtSlider;
    public tk2dUIItem parkButton;
    public AdjustableUIProgressBar engine1status;
    /// <summary>
    /// True from a park click until the next slider change; while true the slider is not sent, so
    /// the controller's target of 0 stands.
    /// </summary>
    private bool isParking;

    private void Awake()
    {
        pirateBoatController = FindObjectOfType(typeof(PirateBoatController)) as PirateBoatController;
        initializeToggles();
        registerEvents();
    }

    private void Update()
    {
        if (!isParking)
        {
            pirateBoatController.setHauptMotorSpeedFactor(hauptMotorSlider.Value);
        }
        // Shows the motor factor read with target true, not the live slider value.
        engine1status.Value = pirateBoatController.getHauptMotorSpeedFactor(true);
    }

    private void initializeToggles()
    {
        restraintToggle.IsOn = false;
    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
        parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
        hauptMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
    }

    private void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        pirateBoatController.park();
        isParking = true;
    }

    private void HandleSliderOnScrollStopsParking(SnappingSlider obj)
    {
        if (isParking)
        {
            // The slider still shows its pre-park value, so this resync passes the slider as
            // exceptFrom before parking is cleared.
            overtakeSliderValues(obj);
        }
        isParking = false;
    }

    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        pirateBoatController.setRestraints(obj.IsOn);
        // Unsubscribing around the IsOn assignment keeps the toggle event it raises from calling
        // this handler again. The toggle then shows the real restraint state even if the request
        // was refused.
        obj.OnToggle -= HandleRestraintToggleOnToggle;
        obj.IsOn = pirateBoatController.restraintsAreClosingOrClosed();
        obj.OnToggle += HandleRestraintToggleOnToggle;
    }

    private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
    {
        // Each step flips pause for its lights. The strings must match the slider's state names
        // exactly, and any other state does nothing.
        switch (obj.CurrentState)
        {
            case "running_lights_all":
                pirateBoatController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_gondel":
                pirateBoatController.togglePauseOfLauflichterOfGroup((int)PirateBoatController.RIDE_OBJECT_GROUPS.GONDEL);
                break;
            case "running_lights_stage":
                pirateBoatController.togglePauseOfLauflichterOfGroup((int)PirateBoatController.RIDE_OBJECT_GROUPS.STAGE);
                break;
            case "running_lights_back":
                pirateBoatController.togglePauseOfLauflichterOfGroup((int)PirateBoatController.RIDE_OBJECT_GROUPS.BACK);
                break;
            default: break;
        }
    }

    protected override void customOvertakeRideStatus()
    {
        overtakeSliderValues();
        restraintToggle.setIsOnWithoutEvents(pirateBoatController.restraintsAreClosingOrClosed());
    }

    private void overtakeSliderValues(object exceptFrom = null)
    {
        // The motor factor is mapped onto a 0 to 1 scrollbar range before being applied.
        FRSGUIHelper.overtakeSliderValue(hauptMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(0.0f, 1.0f, pirateBoatController.getHauptMotorSpeedFactor()), exceptFrom);
    }
}

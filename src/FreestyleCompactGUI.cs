/*
 * Compact console for the freestyle ride. Update sends both snapping slider values to the
 * FreestyleRideController every frame, with no parking pause. Two progress bars show the absolute
 * current speed factors, since the factors can be negative. The restraint and gondola-brake
 * toggles pass requests on, then snap to the state the controller actually reached.
 */
using UnityEngine;
 
public class FreestyleCompactGUI : BasicCompactRideGUI
{
    private FreestyleRideController freestyleController;

    public SnappingSlider dreherMotorSlider;
    public SnappingSlider kreuzeMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public tk2dUIToggleButtonX gondelBrakeToggle;
    public SteppedSnappingSlider lauflichtSlider;

    public AdjustableUIProgressBar engine1status;
    public AdjustableUIProgressBar engine2status;

    void Awake()
    {
        freestyleController = FindObjectOfType(typeof (FreestyleRideController)) as FreestyleRideController;

        // Toggles are set before their handlers are attached. The brake starts on, matching the
        // controller's Awake.
        initializeToggles();
        registerEvents();

    }


    void Update()
    {     
        freestyleController.setDreherSpeedFactor(dreherMotorSlider.Value);
        freestyleController.setSpeedFactorOfKreuze(kreuzeMotorSlider.Value);
        engine1status.Value = Mathf.Abs(freestyleController.getDreherSpeedFactor(false));
        engine2status.Value = Mathf.Abs(freestyleController.getSpeedOfKreuze(false));
  

    }

    private void initializeToggles()
    {
        restraintToggle.IsOn = false;
        gondelBrakeToggle.IsOn = true;
    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
        gondelBrakeToggle.OnToggle += HandleGondelBrakeToggleOnToggle;
    }

    void HandleGondelBrakeToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        // Releasing is refused while the restraints are not fully closed. Reading
        // isGondelBrakeActivated back then returns the toggle to on.
        if (obj.IsOn)
        {
            freestyleController.setGondelBrake(true);
        }
        else
        {
            freestyleController.setGondelBrake(false);
        }
        obj.setIsOnWithoutEvents(freestyleController.isGondelBrakeActivated);
    }

    void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        freestyleController.setRestraints(obj.IsOn);
        obj.OnToggle -= HandleRestraintToggleOnToggle;
        obj.IsOn = freestyleController.restraintsAreClosingOrClosed();
        obj.OnToggle += HandleRestraintToggleOnToggle;
    }
    void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
    {
        // Each state flips one group's pause. Group 1 is reached by "running_lights_back" and 2 by
        // "running_lights_crosses", so the indices do not follow the case order.
        switch (obj.CurrentState)
        {
            case "running_lights_all":
                freestyleController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_gondels":
                freestyleController.togglePauseOfLauflichterOfGroup(0);
                break;
            case "running_lights_crosses":
                freestyleController.togglePauseOfLauflichterOfGroup(2);
                break;
            case "running_lights_back":
                freestyleController.togglePauseOfLauflichterOfGroup(1);
                break;
        }
    }

    protected override void customOvertakeRideStatus()
    {
        kreuzeMotorSlider.Value = freestyleController.getSpeedOfKreuze();
        // The dreher slider is read back with reversed bounds (0 to -1) because
        // setDreherSpeedFactor stores the negated slider value.
        FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(0, -1, freestyleController.getDreherSpeedFactor()));
        restraintToggle.setIsOnWithoutEvents(freestyleController.restraintsAreClosingOrClosed());
        gondelBrakeToggle.setIsOnWithoutEvents(freestyleController.isGondelBrakeActivated);
    }
}

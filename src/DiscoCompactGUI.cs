/*
 * Compact console for the disco ride. Unless a park is in progress, every frame sends the
 * main-motor snapping slider (unconverted) and the gondola slider (through the -1 to 1 helper) to
 * the DiscoRideController. Two progress bars always show the main motor's target factor and the
 * gondola motor's current factor. The park button sets isParking. The first slider change
 * afterwards resyncs the other slider from the motors and returns control. A stepped slider's
 * states map to running-light groups.
 */
using System;
using UnityEngine;

public class DiscoCompactGUI : BasicCompactRideGUI
{
    private DiscoRideController discoController;

    public SnappingSlider hauptMotorSlider;
    public SnappingSlider gondelMotorSlider ;
    public tk2dUIToggleButtonX restraintToggle;
    public SteppedSnappingSlider lauflichtSlider;
    public tk2dUIItem parkButton;
    private Boolean isParking;

    public AdjustableUIProgressBar engine1status;
    public AdjustableUIProgressBar engine2status;

    void Awake()
    {
        discoController = FindObjectOfType(typeof (DiscoRideController)) as DiscoRideController;

        // Toggles are set before their handlers are attached, so this start value is not sent to
        // setRestraints.
        initializeToggles();
        registerEvents();

    }


    void Update()
    {
        if (!isParking)
        {
            discoController.setHauptMotorSpeedFactor(hauptMotorSlider.Value);
            discoController.setGondelMotorSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1f, 1f, gondelMotorSlider.Value));
        }
        engine1status.Value = discoController.getHauptMotorSpeedFactor(true);
        engine2status.Value = discoController.getGondelMotorSpeedFactor(false);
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
        gondelMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
        hauptMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
    }


    void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        discoController.park();
        isParking = true;
    }

    void HandleSliderOnScrollStopsParking(SnappingSlider obj)
    {
        if (isParking)
        {
            overtakeSliderValues(obj);
        }
        isParking = false;
    }

    void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        discoController.setRestraints(obj.IsOn);
        // The handler is detached while IsOn is rewritten, so snapping the toggle to the real
        // restraint state does not call setRestraints again.
        obj.OnToggle -= HandleRestraintToggleOnToggle;
        obj.IsOn = discoController.restraintsAreClosingOrClosed();
        obj.OnToggle += HandleRestraintToggleOnToggle;
    }
    void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
    {
        // Each state toggles a group's pause rather than setting it, so reaching the same state
        // again flips it back. States not listed are ignored.
        switch (obj.CurrentState)
        {
            case "running_lights_all":
                discoController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_stage":
                discoController.togglePauseOfLauflichterOfGroup(0);
                break;
            case "running_lights_gondel":
                discoController.togglePauseOfLauflichterOfGroup(1);
                break;
            case "running_lights_back":
                discoController.togglePauseOfLauflichterOfGroup(2);
                break;
        }
    }


    protected override void customOvertakeRideStatus()
    {
        overtakeSliderValues();

        restraintToggle.setIsOnWithoutEvents(discoController.restraintsAreClosingOrClosed());
    }

    private void overtakeSliderValues(object exceptFrom = null)
    {
        // Both sliders read the motors' current factors and skip the slider passed as exceptFrom.
        // The gondola uses the same -1 to 1 bounds as Update.
        FRSGUIHelper.overtakeSliderValue(hauptMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(0, 1, discoController.getHauptMotorSpeedFactor(false)) ,exceptFrom);
        FRSGUIHelper.overtakeSliderValue(gondelMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1, 1, discoController.getGondelMotorSpeedFactor(false)) ,exceptFrom);
    }

}

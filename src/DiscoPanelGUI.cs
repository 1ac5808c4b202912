/*
 * Panel console for the disco ride, with scrollbars and one toggle per running-light group. While
 * isParking is clear, Update forwards the main-motor scrollbar value unchanged and the gondola
 * scrollbar value through the -1 to 1 helper to the DiscoRideController. The park button resets
 * the scrollbars and sets isParking. The first scroll afterwards copies the motors' current
 * factors into the untouched scrollbar and clears the flag. customOvertakeRideStatus rewrites
 * every control from the controller without raising events.
 */
using System;
using UnityEngine;


public class DiscoPanelGUI : BasicPanelRideGUI
{

    private DiscoRideController discoController;

    public tk2dUIScrollbar hauptMotorSlider;
    public tk2dUIScrollbar gondelMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public tk2dUIToggleButtonX stageLLToggle;
    public tk2dUIToggleButtonX gondolaLLToggle;
    public tk2dUIToggleButtonX backLLToggle;
    public tk2dUIItem parkButton;
    private Boolean isParking;

    void Awake()
    {
        discoController = FindObjectOfType(typeof (DiscoRideController)) as DiscoRideController;
        initalize();
        registerEvents();
    }


    private void initalize()
    {
        gondelMotorSlider.Value = 0.5f;
        // The gondola starts at mid-scale. The main motor starts at zero, since its value goes to
        // the controller unconverted.
        hauptMotorSlider.Value = 0.0f;
    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;

        gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;

        stageLLToggle.OnToggle += HandleStageLLToggleOnToggle;
        gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
        backLLToggle.OnToggle += HandleBackLLToggleOnToggle1;

    }

    void Update()
    {
        if (!isParking)
        {
            discoController.setHauptMotorSpeedFactor(hauptMotorSlider.Value);
            discoController.setGondelMotorSpeedFactor(FRSGUIHelper.CalcFactorValueToApply(-1f, 1f, gondelMotorSlider.Value));
        }
    }

    /// <summary>
    /// The group index used here must match the one read back for the same toggle in
    /// customOvertakeRideStatus.
    /// </summary>
    void HandleBackLLToggleOnToggle1(tk2dUIToggleButtonX obj)
    {
        discoController.togglePauseOfLauflichterOfGroup(2);
    }

    void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        discoController.togglePauseOfLauflichterOfGroup(1);
    }

    void HandleStageLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        discoController.togglePauseOfLauflichterOfGroup(0);
    }

    void HandleSliderOnScrollStopsParking(tk2dUIScrollbar obj)
    {
        if (isParking)
        {
            overtakeSliderValues(obj);
        }
        isParking = false;
    }

    void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        // initalize runs before isParking is set, so any OnScroll raised by the reset cannot clear
        // the flag afterwards.
        initalize();
        discoController.park();
        isParking = true;
    }


    void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        discoController.setRestraints(obj.IsOn);
        // A refused request, such as opening while the ride moves, leaves the restraints
        // unchanged, and this resync returns the toggle to that state.
        obj.setIsOnWithoutEvents(discoController.restraintsAreClosingOrClosed());
    }


    protected override void customOvertakeRideStatus()
    {
        overtakeSliderValues();

        restraintToggle.setIsOnWithoutEvents(discoController.restraintsAreClosingOrClosed());
        stageLLToggle.setIsOnWithoutEvents(discoController.isLaufLichterGroupOn(0));
        gondolaLLToggle.setIsOnWithoutEvents(discoController.isLaufLichterGroupOn(1));
        backLLToggle.setIsOnWithoutEvents(discoController.isLaufLichterGroupOn(2));
    }


    /// <summary>
    /// Reads current factors, not targets. Each scrollbar's handler is detached around its write so
    /// the update neither ends parking nor re-enters this method.
    /// </summary>
    private void overtakeSliderValues(object exceptFrom = null)
    {
        if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(gondelMotorSlider)))
        {
            gondelMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            gondelMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1, 1, discoController.getGondelMotorSpeedFactor(false));
            gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }

        if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(hauptMotorSlider)))
        {
            hauptMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            // The main-motor scrollbar takes the factor directly, mirroring the unconverted value
            // sent in Update.
            hauptMotorSlider.Value = discoController.getHauptMotorSpeedFactor(false);
            hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
    }
}

/*
 * Drives the circus ride's three motors from three scrollbars every frame and forwards restraint,
 * park and running-light input to the CircusRideController found in Awake. The isParking flag
 * links the park button and the sliders. While the flag is set, Update stops pushing slider
 * values, so the controller can bring the motors to rest. The first slider move afterwards copies
 * the motors' target speeds into the other sliders and hands control back. After each restraint
 * request, and in customOvertakeRideStatus, controls are rewritten from the controller without
 * raising events, so a refused request snaps the control back.
 */
using System;
using UnityEngine;

public class CircusPanelGUI : BasicPanelRideGUI
{
    private CircusRideController circusController;

    public tk2dUIScrollbar gondelArmMotorSlider;
    public tk2dUIScrollbar gondelMotorSlider;
    public tk2dUIScrollbar armMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public tk2dUIItem parkButton;
    public tk2dUIToggleButtonX armLLToggle;
    public tk2dUIToggleButtonX gondelArmLLToggle;
    public tk2dUIToggleButtonX gondelLLToggle;
    public tk2dUIToggleButtonX backLLToggle;
    private Boolean isParking;

	void Awake () 
	{
        circusController = FindObjectOfType(typeof (CircusRideController)) as CircusRideController;
        // The sliders are reset before any handlers are attached, so these start values never
        // reach HandleSliderOnScrollStopsParking.
        initalize();
        registerEvents();

	}

    private void initalize()
    {
        gondelArmMotorSlider.Value = 0.5f;
        gondelMotorSlider.Value = 0.5f;
        armMotorSlider.Value = 0.5f;
    }

    private void registerEvents()
    {

        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;

        gondelArmMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        armMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;

        armLLToggle.OnToggle += HandleArmLLToggleOnToggle;
        gondelArmLLToggle.OnToggle += HandleGondelArmLLToggleOnToggle;
        gondelLLToggle.OnToggle += HandleGondelLLToggleOnToggle;
        backLLToggle.OnToggle += HandleBackLLToggleOnToggle;

    }

    void Update()
    {
        if (!isParking)
        {
            // Each slider passes its value and the -1 to 1 bounds to the helper. The 0.5 start
            // position set in initalize sits midway between those bounds.
            circusController.setGondelArmMotorSpeed(FRSGUIHelper.CalcFactorValueToApply(-1f, 1f, gondelArmMotorSlider.Value));
            circusController.setGondelMotorSpeed(FRSGUIHelper.CalcFactorValueToApply(-1f, 1f, gondelMotorSlider.Value));
            circusController.setArmMotorSpeed(FRSGUIHelper.CalcFactorValueToApply(-1f, 1f, armMotorSlider.Value));
        }
    }

    /// <summary>
    /// Only the sliders the player did not touch are resynced from the motors. The moved slider
    /// keeps the player's new value, and the others start from the speeds the park left behind.
    /// </summary>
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
        // The sliders are centred before isParking is set. If setting Value raises OnScroll, as
        // overtakeSliderValues assumes by detaching the handler, this order stops that event from
        // clearing the new flag.
        initalize();
        circusController.park();
        isParking = true;
    }

    void HandleBackLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        // Each light toggle flips pause for one fixed group index. customOvertakeRideStatus reads
        // the same indices back, so the pairs must stay matched.
        circusController.togglePauseOfLauflichterOfGroup(3);
    }

    void HandleGondelLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        circusController.togglePauseOfLauflichterOfGroup(2);
    }

    void HandleArmLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        circusController.togglePauseOfLauflichterOfGroup(0);
    }

    void HandleGondelArmLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        circusController.togglePauseOfLauflichterOfGroup(1);
    }

    void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        circusController.setRestraints(obj.IsOn);
        // If setRestraints refuses, for example an open request while the ride moves, reading the
        // real state back returns the toggle to on without raising OnToggle again.
        obj.setIsOnWithoutEvents(circusController.restraintsAreClosingOrClosed());
    }

    protected override void customOvertakeRideStatus()
    {
        overtakeSliderValues();

        restraintToggle.setIsOnWithoutEvents(circusController.restraintsAreClosingOrClosed());
        armLLToggle.setIsOnWithoutEvents(circusController.isLaufLichterGroupOn(0));
        gondelArmLLToggle.setIsOnWithoutEvents(circusController.isLaufLichterGroupOn(1));
        gondelLLToggle.setIsOnWithoutEvents(circusController.isLaufLichterGroupOn(2));
        backLLToggle.setIsOnWithoutEvents(circusController.isLaufLichterGroupOn(3));
    }

    /// <summary>
    /// Each handler is detached around its assignment, so writing a slider neither ends parking nor
    /// re-enters this method.
    /// </summary>
    private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
    {
        if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(gondelArmMotorSlider)))
        {
            gondelArmMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            gondelArmMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1f, 1f, circusController.getGondelArmMotorSpeed());
            gondelArmMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }

        if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(gondelMotorSlider)))
        {
            gondelMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            gondelMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1f, 1f, circusController.getGondelMotorSpeed());
            gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }

        if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(armMotorSlider)))
        {
            armMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            armMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(-1f, 1f, circusController.getArmMotorSpeed());
            armMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
    }
}

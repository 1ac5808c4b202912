/*
 * Binds a panel-style control set, built from scrollbars and separate toggles, to the scene's
 * BoosterRideController. Update streams both scrollbar values to the controller every frame. The
 * restraint toggle and the three running-light toggles act only through their OnToggle handlers.
 * customOvertakeRideStatus copies the controller state back into every control with event-free
 * setters, so syncing never triggers the handlers.
 */
using UnityEngine;

public class BoosterPanelGUI : BasicPanelRideGUI {
    private BoosterRideController boosterController;
    public tk2dUIScrollbar dreherMotorSlider, kreuzeMotorSlider;
    public tk2dUIToggleButtonX restraintToggle, gondolasLLToggle, crossesLLToggle, turnerLLToggle;

    // Use this for initialization
    void Awake () {
        boosterController = FindObjectOfType(typeof (BoosterRideController)) as BoosterRideController;
        registerEvents();
    }

    void registerEvents() {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        gondolasLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
        crossesLLToggle.OnToggle += HandleCrossesLLToggleOnToggle;
        turnerLLToggle.OnToggle += HandleTurnerLLToggleOnToggle;
    }

	
	// Update is called once per frame
	void Update () {
        boosterController.setDreherSpeedFactor(dreherMotorSlider.Value);
        boosterController.setSpeedFactorOfKreuze(kreuzeMotorSlider.Value);
    }

    /// <summary>
    /// Each light toggle flips the pause of its group whatever the toggle's new IsOn is. The two
    /// stay in step only through customOvertakeRideStatus, which reads isLaufLichterGroupOn.
    /// </summary>
    void HandleTurnerLLToggleOnToggle (tk2dUIToggleButtonX obj) {
        boosterController.togglePauseOfLauflichterOfGroup(2);
    }

    void HandleCrossesLLToggleOnToggle (tk2dUIToggleButtonX obj) {
        boosterController.togglePauseOfLauflichterOfGroup(1);
    }

    void HandleGondolaLLToggleOnToggle (tk2dUIToggleButtonX obj) {
        boosterController.togglePauseOfLauflichterOfGroup(0);
    }

    /// <summary>
    /// Snaps the toggle back to the real restraint state, because the controller ignores the
    /// request unless the ride is parked.
    /// </summary>
    void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj) {
        boosterController.setRestraints(obj.IsOn);
        obj.setIsOnWithoutEvents(boosterController.restraintsAreClosingOrClosed());
    }

    protected override void customOvertakeRideStatus () {
        dreherMotorSlider.Value = boosterController.getDreherSpeedFactor();
        // The scrollbar is written directly here rather than through
        // FRSGUIHelper.overtakeSliderValue. The range 0 to -1 undoes the negation applied in
        // setSpeedFactorOfKreuze.
        kreuzeMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(
            0,
            -1,
            boosterController.getSpeedOfKreuze()
        );
        restraintToggle.setIsOnWithoutEvents(boosterController.restraintsAreClosingOrClosed());
        gondolasLLToggle.setIsOnWithoutEvents(boosterController.isLaufLichterGroupOn(0));
        crossesLLToggle.setIsOnWithoutEvents(boosterController.isLaufLichterGroupOn(1));
        turnerLLToggle.setIsOnWithoutEvents(boosterController.isLaufLichterGroupOn(2));
    }
}

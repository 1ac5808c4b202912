/*
 * Binds a compact control panel to the scene's BoosterRideController. Each frame, the two motor
 * sliders push their values into the controller, and two progress bars show the motors' current
 * speed factors. The restraint toggle and the stepped running-lights slider act through event
 * handlers registered in Awake. customOvertakeRideStatus pulls the controller's state back into
 * the controls without triggering those handlers.
 */
using UnityEngine;

public class BoosterCompactGUI : BasicCompactRideGUI {
    private BoosterRideController boosterController;
    public SnappingSlider dreherMotorSlider, kreuzeMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public SteppedSnappingSlider lauflichtSlider;

    public AdjustableUIProgressBar engine1status, engine2status;
    // Use this for initialization
    void Awake () {
        // The scene must contain a BoosterRideController, otherwise this field stays null and
        // every later call on it fails.
        boosterController = FindObjectOfType(typeof (BoosterRideController)) as BoosterRideController;
        // The toggle is reset before registerEvents runs, so this initial change cannot reach
        // HandleRestraintToggleOnToggle.
        initializeToggles();
        registerEvents();
    }
	
	// Update is called once per frame
	void Update () {
        boosterController.setDreherSpeedFactor(dreherMotorSlider.Value);
        boosterController.setSpeedFactorOfKreuze(kreuzeMotorSlider.Value);

        // updating status
        engine1status.Value = Mathf.Abs(boosterController.getDreherSpeedFactor(false));
        // Passing false reads the current factor rather than the target. Abs is needed because the
        // crosses run with the negated slider value, so a slider at 0.5 ends up as -0.5 here.
        engine2status.Value = Mathf.Abs(boosterController.getSpeedOfKreuze(false));
    }

    void initializeToggles() {
        restraintToggle.IsOn = false;
    }

    void registerEvents() {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
    }

    void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj) {
        // The controller only toggles the restraint while the ride is parked, so afterwards the
        // toggle is set to the real restraint state. The handler is detached meanwhile so that
        // setting IsOn does not re-enter it.
        boosterController.setRestraints(obj.IsOn);
        obj.OnToggle -= HandleRestraintToggleOnToggle;
        obj.IsOn = boosterController.restraintsAreClosingOrClosed();
        obj.OnToggle += HandleRestraintToggleOnToggle;
    }

    void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj) {
        // State names map to running-light groups 0 for gondolas, 1 for crosses and 2 for the
        // turner, the same indices the panel GUI uses; any other state does nothing.
        switch (obj.CurrentState) {
            case "running_lights_all":
                boosterController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_gondels":
                boosterController.togglePauseOfLauflichterOfGroup(0);
                break;
            case "running_lights_crosses":
                boosterController.togglePauseOfLauflichterOfGroup(1);
                break;
            case "running_lights_turner":
                boosterController.togglePauseOfLauflichterOfGroup(2);
                break;
        }
    }

    protected override void customOvertakeRideStatus () {
        dreherMotorSlider.Value = boosterController.getDreherSpeedFactor();
        // The crosses' factor carries the negation from setSpeedFactorOfKreuze, which is why the
        // inverted range 0 to -1 is used when converting it back to a slider value.
        FRSGUIHelper.overtakeSliderValue(
            kreuzeMotorSlider,
            FRSGUIHelper.calcScrollbarValueToApply(0, -1, boosterController.getSpeedOfKreuze())
        );
        restraintToggle.setIsOnWithoutEvents(boosterController.restraintsAreClosingOrClosed());
    }
}

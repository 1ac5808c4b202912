/*
 * Connects a compact panel to the scene's CentrifugeRideController. The panel has sliders for the
 * turner, the mast motor and the lift, plus a restraint toggle, a running-lights slider and a park
 * button. Each frame the sliders push their values unless a park is in progress, and three
 * progress bars show the controller's factors. Pressing park sets isParking, which stops the
 * sliders from overriding the park; moving any slider clears it, after first copying the
 * controller's values into the other sliders. customOvertakeRideStatus and the slider handler
 * share overtakeSliderValues for pulling values back.
 */
using UnityEngine;

public class CentrifugeCompactGUI : BasicCompactRideGUI {
    private CentrifugeRideController centrifugeRideController;
    public SnappingSlider /* sliders for manual control */
        dreherMotorSlider,
        mastMotorSlider,
        liftSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public SteppedSnappingSlider lauflichtSlider;
    public tk2dUIItem parkButton;
    private bool isParking;

    public AdjustableUIProgressBar engine1status, engine2status, engine3status;
    // Use this for initialization
    void Awake () {
        centrifugeRideController = FindObjectOfType(typeof (CentrifugeRideController)) as CentrifugeRideController;
        initializeToggles();
        registerEvents();
    }

    // Update is called once per frame
    void Update () {
        // While parking, the slider positions are stale, and pushing them would override the park
        // started in the controller.
        if (!isParking) {
            centrifugeRideController.setDreherSpeedFactor(dreherMotorSlider.Value);
            // The mast slider is converted into the -1 to 1 factor range, and overtakeSliderValues
            // applies the reverse conversion with the same bounds.
            centrifugeRideController.setMastMotorSpeedFactor(
                FRSGUIHelper.CalcFactorValueToApply(-1, 1, mastMotorSlider.Value)
                );
            centrifugeRideController.setLiftFactor(liftSlider.Value);
        }
        // updating status
        engine1status.Value = centrifugeRideController.getDreherSpeedFactor(); 
        engine2status.Value = centrifugeRideController.getMastMotorSpeedFactor();
        engine3status.Value = centrifugeRideController.getLiftFactor();
    }

    void initializeToggles() {
        restraintToggle.IsOn = false;
    }

    void registerEvents() {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
        parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
        dreherMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
        mastMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
        liftSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
    }

    void HandleSliderOnScrollStopsParking (SnappingSlider obj) {
        if (isParking) { // to avoid infinite looping by view input
            // overtake all other sliders
            // since these will not be updated automatically
            overtakeSliderValues(obj);
        }
        // Cleared after the sync, so any slider change ends parking and the sliders take control
        // again from the next frame.
        isParking = false;
    }

    void HandleParkButtonOnClickUIItem (tk2dUIItem obj) {
        // The flag is set after park is called, so Update stops sending slider values from the
        // next frame on.
        centrifugeRideController.park();
        isParking = true;
    }

    void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj) {
        // The toggle is forced to the actual restraint state, with its handler detached meanwhile
        // so that setting IsOn does not re-enter it.
        centrifugeRideController.setRestraints(obj.IsOn);
        obj.OnToggle -= HandleRestraintToggleOnToggle;
        obj.IsOn = centrifugeRideController.restraintsAreClosingOrClosed();
        obj.OnToggle += HandleRestraintToggleOnToggle;
    }

    void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj) {
        // Group 0 is the mast and group 1 the turner; unknown states are ignored.
        switch (obj.CurrentState) {
            case "running_lights_all":
                centrifugeRideController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_mast":
                centrifugeRideController.togglePauseOfLauflichterOfGroup(0);
                break;
            case "running_lights_turner":
                centrifugeRideController.togglePauseOfLauflichterOfGroup(1);
                break;
        }
    }
    
    protected override void customOvertakeRideStatus () {
        overtakeSliderValues();
        /* update restraint state */
        restraintToggle.setIsOnWithoutEvents(centrifugeRideController.restraintsAreClosingOrClosed());
    }

    /// <summary>
    /// With exceptFrom null, every slider is updated. When a slider handler passes itself, that
    /// slider keeps the value the user just set.
    /// </summary>
    void overtakeSliderValues (MonoBehaviour exceptFrom = null) {
        FRSGUIHelper.overtakeSliderValue(dreherMotorSlider, centrifugeRideController.getDreherSpeedFactor(), exceptFrom);
        FRSGUIHelper.overtakeSliderValue(
            mastMotorSlider,
            FRSGUIHelper.calcScrollbarValueToApply(-1, 1, centrifugeRideController.getMastMotorSpeedFactor()),
            exceptFrom
        );
        FRSGUIHelper.overtakeSliderValue(liftSlider, centrifugeRideController.getLiftFactor(), exceptFrom);
    }
}

/*
 * Connects the circus ride's compact panel to the scene's CircusRideController. Three snapping
 * sliders set the motor speeds through FRSGUIHelper, a stepped slider toggles running-light
 * groups, and a toggle and a button handle restraints and parking. Update pushes slider values
 * only while not parking, but refreshes the three engine status bars every frame. Park leaves the
 * sliders where they are. The first slider moved afterwards ends parking, and the other sliders
 * take the controller's current speeds.
 */
using UnityEngine;

public class CircusCompactGUI : BasicCompactRideGUI
{
    private CircusRideController circusController;
    public SnappingSlider gondelMotorSlider;
    public SnappingSlider gondelArmMotorSlider;
    public SnappingSlider armMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public SteppedSnappingSlider lauflichtSlider;
    public tk2dUIItem parkButton;
    private bool isParking;
    public AdjustableUIProgressBar engine1status;
    public AdjustableUIProgressBar engine2status;
    public AdjustableUIProgressBar engine3status;

    private void Awake()
    {
        circusController = (CircusRideController)FindObjectOfType(typeof(CircusRideController));
        // The toggle is reset before registerEvents, so setting it does not call setRestraints.
        initializeToggles();
        registerEvents();
    }

    private void Update()
    {
        if (!isParking)
        {
            circusController.setGondelMotorSpeed(FRSGUIHelper.CalcFactorValueToApply(-1, 1, gondelMotorSlider.Value));
            circusController.setGondelArmMotorSpeed(FRSGUIHelper.CalcFactorValueToApply(-1, 1, gondelArmMotorSlider.Value));
            circusController.setArmMotorSpeed(FRSGUIHelper.CalcFactorValueToApply(-1, 1, armMotorSlider.Value));
        }
        // The bars are outside the isParking check, so they keep updating during a park; they read
        // speeds with false, while slider syncing reads them with true.
        engine1status.Value = circusController.getArmMotorSpeed(false);
        engine2status.Value = circusController.getGondelArmMotorSpeed(false);
        engine3status.Value = circusController.getGondelMotorSpeed(false);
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
        gondelArmMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
        armMotorSlider.OnValueChanged += HandleSliderOnScrollStopsParking;
    }

    private void HandleSliderOnScrollStopsParking(SnappingSlider obj)
    {
        // The moved slider keeps its value, and the other two take the controller's current
        // speeds, so the motors resume from the parked state.
        if (isParking)
        {
            overtakeSliderValues(obj);
        }
        isParking = false;
    }

    private void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        circusController.park();
        // isParking stops Update from overwriting the speeds that park has just set.
        isParking = true;
    }

    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        circusController.setRestraints(obj.IsOn);
        // Shows the real restraint state without raising events, so a refused request snaps the
        // toggle back.
        obj.setIsOnWithoutEvents(circusController.restraintsAreClosingOrClosed());
    }

    private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
    {
        // Each state change toggles the pause of its group rather than selecting it, e.g.
        // "running_lights_gondel" toggles group 2; states not listed are ignored.
        switch (obj.CurrentState)
        {
            case "running_lights_all":
                circusController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_arm":
                circusController.togglePauseOfLauflichterOfGroup(0);
                break;
            case "running_lights_gondelarm":
                circusController.togglePauseOfLauflichterOfGroup(1);
                break;
            case "running_lights_gondel":
                circusController.togglePauseOfLauflichterOfGroup(2);
                break;
            case "running_lights_back":
                circusController.togglePauseOfLauflichterOfGroup(3);
                break;
        }
    }

    /// <summary>
    /// Sets the sliders and the restraint toggle from the controller's current state, without going
    /// through the restraint handler.
    /// </summary>
    protected override void customOvertakeRideStatus()
    {
        overtakeSliderValues();
        restraintToggle.setIsOnWithoutEvents(circusController.restraintsAreClosingOrClosed());
    }

    /// <summary>
    /// exceptFrom is passed on with each slider; a null value comes from customOvertakeRideStatus,
    /// and HandleSliderOnScrollStopsParking passes the slider the user moved.
    /// </summary>
    private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
    {
        FRSGUIHelper.overtakeSliderValue(gondelMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1f, 1, circusController.getGondelMotorSpeed(true)), exceptFrom);
        FRSGUIHelper.overtakeSliderValue(gondelArmMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1f, 1, circusController.getGondelArmMotorSpeed(true)), exceptFrom);
        FRSGUIHelper.overtakeSliderValue(armMotorSlider, FRSGUIHelper.calcScrollbarValueToApply(-1f, 1, circusController.getArmMotorSpeed(true)), exceptFrom);
    }
}

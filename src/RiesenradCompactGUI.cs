/*
 * Compact controls for the RiesenradRideController: a snapping slider drives the main motor every
 * frame, with no parking state, and a progress bar shows the motor factor. A stepped slider pauses
 * all running lights or one of two circle groups. The temporary stop button acts only while held:
 * pressing it activates the stop and releasing it deactivates it. customOvertakeRideStatus copies
 * the controller's target motor factor onto the slider.
 */
using UnityEngine;

public class RiesenradCompactGUI : BasicCompactRideGUI
{
    private RiesenradRideController riesenradController;

    public SnappingSlider hauptMotorSlider;
    public SteppedSnappingSlider lauflichtSlider;
    public tk2dUIItem tempStopButton;
    public AdjustableUIProgressBar engine1status;

    private void Awake()
    {
        riesenradController = FindObjectOfType(typeof(RiesenradRideController)) as RiesenradRideController;
        registerEvents();
    }

    private void Update()
    {
        // Sent every frame, so any slider position, including while the temporary stop is held,
        // goes straight to the controller.
        riesenradController.setHauptMotorSpeedFactor(hauptMotorSlider.Value);
        // Read with target false, unlike the slider sync, which reads with target true.
        engine1status.Value = riesenradController.getHauptMotorSpeedFactor(false);
    }

    private void registerEvents()
    {
        lauflichtSlider.OnStateChanged += HandleRunningLightsSliderOnStateChanged;
        tempStopButton.OnDownUIItem += HandleTempStopButtonOnDownUIItem;
        tempStopButton.OnReleaseUIItem += HandleTempStopButtonOnReleaseUIItem;
    }

    private void HandleTempStopButtonOnReleaseUIItem(tk2dUIItem obj)
    {
        riesenradController.deactivateTemporaryStop();
    }

    private void HandleTempStopButtonOnDownUIItem(tk2dUIItem obj)
    {
        riesenradController.activateTemporaryStop();
    }

    private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj)
    {
        // State strings must match the slider's configured names; unknown states are ignored.
        switch (obj.CurrentState)
        {
            case "running_lights_all":
                riesenradController.togglePauseOfAllLauflichter();
                break;
            case "running_lights_inner_circle":
                riesenradController.togglePauseOfLauflichterOfGroup((int)RiesenradRideController.RIDE_OBJECT_GROUPS.INNERCIRCLE);
                break;
            case "running_lights_outer_circle":
                riesenradController.togglePauseOfLauflichterOfGroup((int)RiesenradRideController.RIDE_OBJECT_GROUPS.OUTSIDECIRCLE);
                break;
            default: break;
        }
    }

    protected override void customOvertakeRideStatus()
    {
        overtakeSliderValues();
    }

    private void overtakeSliderValues()
    {
        // Unlike the pirate boat, the target factor is applied without scrollbar mapping and
        // without an exceptFrom argument.
        FRSGUIHelper.overtakeSliderValue(hauptMotorSlider, riesenradController.getHauptMotorSpeedFactor(true));
    }
}

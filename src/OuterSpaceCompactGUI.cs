/*
 * Runs the compact panel for the space ride. Each frame it sends the speed slider and the held
 * lift button to the controller, and it shows shot speed and height as magnitudes on two progress
 * bars. The restraint toggle forwards the choice and then resyncs to the controller's real state
 * with its handler detached. The stepped lights slider maps each state name to a light group to
 * pause or resume.
 */
using UnityEngine;

public class OuterSpaceCompactGUI : BasicCompactRideGUI
{
    private OuterSpaceRideController outerSpaceRideController;
    public SnappingSlider speedSlider;
    public tk2dUIItem liftButton;
	public tk2dUIToggleButtonX restraintToggle;
	public SteppedSnappingSlider lauflichtSlider;
	public AdjustableUIProgressBar engine1status;
	public AdjustableUIProgressBar engine2status;

    private void Awake()
    {
        outerSpaceRideController = (OuterSpaceRideController) FindObjectOfType(typeof(OuterSpaceRideController));

        initializeToggles();
        registerEvents();
    }


    private void Update()
    {
        outerSpaceRideController.setShotSpeedValue(speedSlider.Value);
        // The lift stays active only while the button is held down.
        outerSpaceRideController.setLiftActive(liftButton.IsPressed);
		// The values are taken as absolute, so negative values still show as positive fill.
		engine1status.Value = Mathf.Abs(outerSpaceRideController.getShotSpeedValue());
		engine2status.Value = Mathf.Abs(outerSpaceRideController.getHeightValue());
    }

    private void initializeToggles()
    {
		restraintToggle.IsOn = false;
    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		lauflichtSlider.OnStateChanged+=HandleRunningLightsSliderOnStateChanged;
    }

    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        outerSpaceRideController.setRestraints(obj.IsOn);
		// The handler is detached while IsOn is set, so the correction doesn't call setRestraints
		// again.
		obj.OnToggle-=HandleRestraintToggleOnToggle;
		obj.IsOn = outerSpaceRideController.restraintsAreClosingOrClosed();
		obj.OnToggle+=HandleRestraintToggleOnToggle;
    }

	private void HandleRunningLightsSliderOnStateChanged(SteppedSnappingSlider obj) {
		// State names not listed here change nothing.
		switch(obj.CurrentState) {
		case "running_lights_all":
			outerSpaceRideController.togglePauseOfAllLauflichter();
			break;
		case "running_lights_mast":
			outerSpaceRideController.togglePauseOfLauflichterOfGroup((int)OuterSpaceRideController.RIDE_OBJECT_GROUPS.MAST);
			break;
		case "running_lights_back":
			outerSpaceRideController.togglePauseOfLauflichterOfGroup((int)OuterSpaceRideController.RIDE_OBJECT_GROUPS.BACK);
			break;
		}
	}

    protected override void customOvertakeRideStatus()
    {
        // The speed slider receives the raw controller value without clamping or snapping.
        speedSlider.Value = outerSpaceRideController.getShotSpeedValue();
		restraintToggle.setIsOnWithoutEvents(outerSpaceRideController.restraintsAreClosingOrClosed());
    }


}

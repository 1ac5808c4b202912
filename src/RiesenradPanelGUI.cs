/*
 * Connects the panel's controls to the RiesenradRideController that is found in the scene during
 * Awake. Every frame the slider value is pushed to the controller as the motor speed factor. The
 * two toggles pause or resume the light groups of the inner and outer circle. The temporary stop
 * is active while the button is held down. customOvertakeRideStatus copies the controller's target
 * speed and light-group states back into the controls through setIsOnWithoutEvents.
 */
using UnityEngine;

public class RiesenradPanelGUI : BasicPanelRideGUI
{
	private RiesenradRideController riesenradController;

	public tk2dUIScrollbar hauptMotorSlider;
	public tk2dUIItem tempStopButton;
	public tk2dUIToggleButtonX innerLLToggle,outerLLToggle;

	private void Awake()
	{
		riesenradController = FindObjectOfType(typeof(RiesenradRideController)) as RiesenradRideController;
		initalize ();
		registerEvents ();
	}

	private void initalize()
	{
		hauptMotorSlider.Value = 0.0f;
	}

	private void registerEvents()
	{
		innerLLToggle.OnToggle += HandleInnerLLToggleOnToggle;
		outerLLToggle.OnToggle += HandleOuterLLToggleOnToggle;
		tempStopButton.OnDownUIItem += HandleTempStopButtonOnDownUIItem;
		tempStopButton.OnReleaseUIItem += HandleTempStopButtonOnReleaseUIItem;
	}

	private void Update()
	{
		// The raw slider value is passed through unchanged, with no mapping to -1..1 as the
		// Springer and Starship panels do.
		riesenradController.setHauptMotorSpeedFactor(hauptMotorSlider.Value);
	}

	private void HandleOuterLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		riesenradController.togglePauseOfLauflichterOfGroup((int)RiesenradRideController.RIDE_OBJECT_GROUPS.OUTSIDECIRCLE);
	}

	private void HandleInnerLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		riesenradController.togglePauseOfLauflichterOfGroup((int)RiesenradRideController.RIDE_OBJECT_GROUPS.INNERCIRCLE);
	}

	private void HandleTempStopButtonOnReleaseUIItem (tk2dUIItem obj)
	{
		riesenradController.deactivateTemporaryStop();
	}

	private void HandleTempStopButtonOnDownUIItem (tk2dUIItem obj)
	{
		// Pressing the button also seats the first queued person, through the ride controller.
		riesenradController.activateTemporaryStop();
	}

	protected override void customOvertakeRideStatus()
	{
		overtakeSliderValues ();

		innerLLToggle.setIsOnWithoutEvents(riesenradController.isLaufLichterGroupOn((int)RiesenradRideController.RIDE_OBJECT_GROUPS.INNERCIRCLE));
		outerLLToggle.setIsOnWithoutEvents(riesenradController.isLaufLichterGroupOn((int)RiesenradRideController.RIDE_OBJECT_GROUPS.OUTSIDECIRCLE));
	}

	void overtakeSliderValues()
	{
		// Passing true reads the factor the controller reports as its target.
		hauptMotorSlider.Value = riesenradController.getHauptMotorSpeedFactor(true);
	}
}

/*
 * Drives the SpringerRideController from the panel controls. Unless parking, Update maps the
 * rotation slider from 0..1 to a -1..1 speed factor with a dead zone and raises or stops the hub
 * according to hubButtonHeld. The hub button's down and release events keep hubButtonHeld up to
 * date. The park button recentres the slider, parks the ride and sets isParking; the next scroll
 * clears it. customOvertakeRideStatus loads the slider value and the toggle states back from the
 * controller.
 */
using UnityEngine;

public class SpringerPanelGUI : BasicPanelRideGUI
{
	private SpringerRideController springerController;

	public tk2dUIScrollbar dreherMotorSlider;
	public tk2dUIItem hubButton;
	public tk2dUIToggleButtonX restraintToggle;
	
	public tk2dUIItem parkButton;

	public tk2dUIToggleButtonX gondolaLLToggle, backLLToggle;

	private bool isParking, hubButtonHeld;

	private void Awake()
	{
		springerController = FindObjectOfType(typeof(SpringerRideController)) as SpringerRideController;
		initalize ();
		registerEvents ();
	}

	private void initalize()
	{
		// 0.5 maps to a factor of 0 through CalcFactorValueToApply, which makes it the slider's
		// stop position.
		dreherMotorSlider.Value = 0.5f;
	}

	private void registerEvents()
	{
		restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
		parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
		hubButton.OnDownUIItem += HandleHubOnDownUIItem;
		hubButton.OnReleaseUIItem += HandleHubOnReleaseUIItem;
		dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;

		gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
		backLLToggle.OnToggle += HandleBackLLOnToggle;
	}

	private void Update()
	{
		if(!isParking){
			springerController.setDreherSpeedFactor (CalcFactorValueToApply (-1.0f, 1.0f, dreherMotorSlider.Value));
			// While parking, neither hub call is made, so doRaiseHub keeps its last value.
			if(hubButtonHeld)
				springerController.raiseHub();
			else
				springerController.stopRaiseHub();
		}
	}

	private float CalcFactorValueToApply(float min, float max, float val)
	{
		float ret = Mathf.Lerp (min, max, val);
		// Example: val 0.52 gives Lerp(-1, 1, 0.52) = 0.04, which is inside the 0.05 dead zone, so
		// 0 is returned; val 0.6 gives 0.2.
		return Mathf.Abs(ret) > 0.05f ? ret : 0.0f;
	}

	private void HandleHubOnDownUIItem (tk2dUIItem obj)
	{
		hubButtonHeld = true;
	}
	
	private void HandleHubOnReleaseUIItem (tk2dUIItem obj)
	{
		hubButtonHeld = false;
	}

	private void HandleSliderOnScrollStopsParking (tk2dUIScrollbar obj)
	{
		// obj is dreherMotorSlider, which overtakeSliderValues skips, so the user's new position
		// is left in place.
		if(isParking)
			overtakeSliderValues(obj);
		isParking = false;
	}
	
	private void HandleParkButtonOnClickUIItem (tk2dUIItem obj)
	{
		initalize();
		springerController.park();
		isParking = true;
	}

	private void HandleGondolaLLToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		springerController.togglePauseOfLauflichterOfGroup(0);
	}

	private void HandleBackLLOnToggle (tk2dUIToggleButtonX obj)
	{
		springerController.togglePauseOfLauflichterOfGroup(1);
	}

	private void HandleRestraintToggleOnToggle (tk2dUIToggleButtonX obj)
	{
		springerController.setRestraints(obj.IsOn);
		// Shows the actual restraint state, since setRestraints may not change it.
		obj.setIsOnWithoutEvents( springerController.restraintsAreClosingOrClosed() );
	}

	protected override void customOvertakeRideStatus()
	{
		overtakeSliderValues ();

		restraintToggle.setIsOnWithoutEvents (springerController.restraintsAreClosingOrClosed ());
		gondolaLLToggle.setIsOnWithoutEvents (springerController.isLaufLichterGroupOn(0));
		backLLToggle.setIsOnWithoutEvents (springerController.isLaufLichterGroupOn(1));
	}

	private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
	{
		// The handler is detached while Value is written, so this write cannot reach
		// HandleSliderOnScrollStopsParking.
		if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider))){
			dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
			dreherMotorSlider.Value = calcScrollbarValueToApply(-1.0f, 1.0f, springerController.getDreherSpeedFactor());
			dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		}
	}

	private float calcScrollbarValueToApply(float min, float max, float val)
	{
		// Inverse of the Lerp: a factor of 0 gives 0.5, -1 gives 0 and 1 gives 1, and values
		// outside -1..1 are clamped.
		return Mathf.InverseLerp(min, max, val);
	}
}

/*
 * Runs the bird ride's control panel. Each frame, unless the ride is parking, it reads the two
 * motor sliders and passes their values to the ride controller, which may refuse or adjust them.
 * The park button zeroes the sliders and asks the controller to park. The first slider move after
 * that copies the controller's current factors into the other slider and resumes live control. The
 * restraint and light toggles call the controller directly, and the restraint toggle is then set
 * back to the controller's actual state without raising its event again.
 */
using System;
using UnityEngine;

public class MythicalBirdPanelGUI : BasicPanelRideGUI
{

    private MythicalBirdRideController mythicalBirdController;
    public tk2dUIScrollbar dreherMotorSlider;
    public tk2dUIScrollbar hubMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public tk2dUIItem parkButton;
    public tk2dUIToggleButtonX gondolaLLToggle;
    public tk2dUIToggleButtonX turnerLLToggle;
    public tk2dUIToggleButtonX backLLToggle;

    /// <summary>
    /// True from a park click until the next slider scroll. While it is set, Update sends no slider
    /// values, so the zeroed sliders don't overwrite the controller's state.
    /// </summary>
    private bool isParking = false;

    private void Awake()
    {
        mythicalBirdController = (MythicalBirdRideController) FindObjectOfType(typeof(MythicalBirdRideController));
        initalize();
        registerEvents();
    }

    private void initalize()
    {
        dreherMotorSlider.Value = 0;
        hubMotorSlider.Value = 0;
    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
        dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        hubMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
		gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
		turnerLLToggle.OnToggle += HandleTurnerLLOnToggle;
		backLLToggle.OnToggle += HandleBackLLOnToggle;
    }


    private void Update()
    {
        if (!isParking)
        {
            // Small factors snap to zero (0.03 becomes 0). The hub value is rounded to two
            // decimals (0.456 becomes 0.46).
            mythicalBirdController.setDreherSpeedFactor(CalcFactorValueToApply( 0.0f,  1.0f,  dreherMotorSlider.Value));
            mythicalBirdController.setHubFactor(Mathf.Round(hubMotorSlider.Value*100f)/100f);
        }
        
    }

    /// <summary>
    /// Mathf.Lerp clamps val to [0,1], so with min 0 and max 1 the result is val clamped.
    /// Magnitudes of 0.05 or less return 0: 0.04 gives 0 and 0.3 gives 0.3.
    /// </summary>
    private float CalcFactorValueToApply(float min, float max, float val) {
        float value = Mathf.Lerp( min,  max,  val);
        if(Mathf.Abs (value) > 0.05f) {
            return value;
        } else {
            return 0.0f;
        }
    }


    private void HandleSliderOnScrollStopsParking(tk2dUIScrollbar obj)
    {
        // Leaving park refreshes the slider the user is not moving from the controller, so the
        // next Update sends that value instead of the zero set on park.
        if(isParking) {
            overtakeSliderValues(obj);
        }
        isParking = false;
    }

    private void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        // The sliders are zeroed first. Update ignores them until a scroll clears isParking.
        initalize();
        mythicalBirdController.park();
        isParking = true;
    }

    private void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj) {
        mythicalBirdController.togglePauseOfLauflichterOfGroup(0);
    }

    private void HandleBackLLOnToggle(tk2dUIToggleButtonX obj) {
        mythicalBirdController.togglePauseOfLauflichterOfGroup(2);
    }

    private void HandleTurnerLLOnToggle(tk2dUIToggleButtonX obj) {
        mythicalBirdController.togglePauseOfLauflichterOfGroup(1);
    }

    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
		mythicalBirdController.setRestraints(obj.IsOn);
		// The controller refuses the toggle unless the ride is parked, so the button is reset to
		// the real state. Doing this without events keeps this handler from running again.
		obj.setIsOnWithoutEvents(mythicalBirdController.restraintsAreClosingOrClosed());
    }


    protected override void customOvertakeRideStatus()
    {
       overtakeSliderValues();
        restraintToggle.setIsOnWithoutEvents(mythicalBirdController.restraintsAreClosingOrClosed());
        // Of the light toggles, only the gondola group is synced here.
        gondolaLLToggle.setIsOnWithoutEvents(mythicalBirdController.isLaufLichterGroupOn(0));
    }

    /// <summary>
    /// exceptFrom is the slider being dragged and is left alone. The other sliders have their
    /// scroll handler detached while Value is set, so the change made in code doesn't clear
    /// isParking.
    /// </summary>
    private void overtakeSliderValues(MonoBehaviour exceptFrom = null) {
        if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider))) {
            dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            dreherMotorSlider.Value = calcScrollbarValueToApply( 0.0f,  1.0f, mythicalBirdController.getDreherSpeedFactor());
            dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
        if(exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(hubMotorSlider))) {
            hubMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            hubMotorSlider.Value=mythicalBirdController.getHubFactor();
            hubMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
    }

    /// <summary>
    /// Mathf.InverseLerp clamps the result to [0,1], so a factor of 1.3 shows as 1.
    /// </summary>
    private float calcScrollbarValueToApply( float min,  float max,  float val) {
        return Mathf.InverseLerp( min,  max,  val);
    }
}

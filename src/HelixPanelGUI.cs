/*
 * Drives the Helix ride from the panel view. Update turns the three scrollbar positions into motor
 * and hub factors each frame. The handlers pass restraint, park and per-group running-light
 * toggles to HelixRideController. isParking suppresses Update from a park click until a scrollbar
 * scrolls. overtakeSliderValues then moves the scrollbars to the controller's values with their
 * handler detached.
 */
using System;
using UnityEngine;

public class HelixPanelGUI : BasicPanelRideGUI {

    private HelixRideController helixController;

    public tk2dUIScrollbar dreherMotorSlider;
    public tk2dUIScrollbar gondelMotorSlider;
    public tk2dUIScrollbar gondelHubMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public tk2dUIItem parkButton;
    public tk2dUIToggleButtonX gondolaLLToggle;
    public tk2dUIToggleButtonX seatsLLToggle;
    public tk2dUIToggleButtonX turnerLLToggle;
    public tk2dUIToggleButtonX backLLToggle;

    private bool isParking = false;


    // Use this for initialization
	void Awake () {
		helixController = FindObjectOfType(typeof(HelixRideController)) as HelixRideController;
        this.initalize();
        this.registerEvents();
	}

    /// <summary>
    /// These are the neutral positions. Scrollbar 0 maps to rotation factor 0 over 0..1, and 0.5
    /// maps to gondola factor 0 over -1..1.
    /// </summary>
    private void initalize()
    {
        this.dreherMotorSlider.Value = 0;
        this.gondelMotorSlider.Value = 0.5f;
        this.gondelHubMotorSlider.Value = 0;
    }

    private void registerEvents()
    {
        this.restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        this.parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
        this.dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        this.gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        this.gondelHubMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        this.gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
        this.seatsLLToggle.OnToggle += HandleSeatsLLOnToggle;
        this.turnerLLToggle.OnToggle += HandleTurnerLLOnToggle;
        this.backLLToggle.OnToggle += HandleBackLLOnToggle;
    }
	// Update is called once per frame
	void Update () {

        if (!isParking)
        {
            helixController.setDreherSpeedFactor(this.CalcFactorValueToApply(0, 1, dreherMotorSlider.Value));
            helixController.setSpeedFactorOfGondel(this.CalcFactorValueToApply(-1, 1, gondelMotorSlider.Value));
            // Rounds the hub value to two decimals, e.g. 0.456 becomes 0.46.
            helixController.setHubFactor(Mathf.Round(gondelHubMotorSlider.Value * 100f) / 100f);
        }
	}

    /// <summary>
    /// Mathf.Lerp clamps val to 0..1, then any result within 0.05 of zero snaps to 0, which gives a
    /// dead zone around the stop position. Over -1..1, val 0.52 gives 0.04 and so returns 0, while
    /// 0.6 gives 0.2.
    /// </summary>
    private float CalcFactorValueToApply(float min, float max, float val)
    {
        //used to not stop at 1, to not make it feel like its jumping
        float valueToApply = Mathf.Lerp(min, max, val);

        //to simulate stepping
        if (Mathf.Abs(valueToApply) > 0.05f)
        {
            return valueToApply;
        }
        return 0;
    }

    void HandleSliderOnScrollStopsParking(tk2dUIScrollbar obj)
    {
        if (this.isParking)
        {
            // one sliders overtake values means the other sliders also moved...(the user didnt scroll)
            this.overtakeSliderValues(obj);        
        }
        this.isParking = false;
    }

    void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        // initalize runs before isParking is set, so any OnScroll raised by its writes cannot
        // leave the flag cleared. The scrollbars show neutral while the motors park.
        this.initalize();
        helixController.park();
        isParking = true;
    }


    /// <summary>
    /// Each running-light toggle flips the pause state of one group by index: seats 0, gondolas 1,
    /// turner 2, back 3.
    /// </summary>
    void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        helixController.togglePauseOfLauflichterOfGroup(1);
    }

    void HandleBackLLOnToggle(tk2dUIToggleButtonX obj)
    {
        helixController.togglePauseOfLauflichterOfGroup(3);
    }

    void HandleTurnerLLOnToggle(tk2dUIToggleButtonX obj)
    {
        helixController.togglePauseOfLauflichterOfGroup(2);
    }

    void HandleSeatsLLOnToggle(tk2dUIToggleButtonX obj)
    {
        helixController.togglePauseOfLauflichterOfGroup(0);
    }

    /// <summary>
    /// setRestraints may leave the restraints unchanged, so the toggle is reset to the controller's
    /// state without raising OnToggle again.
    /// </summary>
    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        helixController.setRestraints(obj.IsOn);
        obj.setIsOnWithoutEvents(helixController.restraintsAreClosingOrClosed());
    }

    /// <summary>
    /// Pulls the ride's current state into the view. Sliders go first and no scrollbar is excluded,
    /// so every one is updated.
    /// </summary>
    protected override void customOvertakeRideStatus()
    {
        // overtake slider values first - helixController needs to be update first
        this.overtakeSliderValues();

        this.restraintToggle.setIsOnWithoutEvents(helixController.restraintsAreClosingOrClosed());

        this.gondolaLLToggle.setIsOnWithoutEvents(helixController.isLaufLichterGroupOn(1));
    }

    private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
    {
        // Each block skips the scrollbar that triggered the sync. It detaches
        // HandleSliderOnScrollStopsParking while writing Value, so the write neither counts as
        // user input nor re-enters the sync.
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider))
        {
            dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            dreherMotorSlider.Value = this.calcScrollbarValueToApply(0f, 1f, helixController.getDreherSpeedFactor());
            dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(gondelMotorSlider))
        {
            gondelMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            gondelMotorSlider.Value = this.calcScrollbarValueToApply(-1f, 1f, helixController.getTargetSpeedOfGondels());
            gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(gondelHubMotorSlider))
        {
            gondelHubMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            gondelHubMotorSlider.Value = helixController.getHubFactor();
            gondelHubMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
    }
    /// <summary>
    /// Inverse of the Lerp in CalcFactorValueToApply, clamped to 0..1. For example, factor 0.2 over
    /// -1..1 gives 0.6.
    /// </summary>
    private float calcScrollbarValueToApply(float min, float max, float val)
    {
        return Mathf.InverseLerp(min, max, val);
    }
}

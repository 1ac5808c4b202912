/*
 * Drives the Hully Gully ride from the panel view. Update turns three scrollbar positions into
 * rotation, gondola and hub factors each frame, and handlers forward restraint, park and
 * running-light input to HullyGullyRideController. A park click resets the scrollbars and sets
 * isParking, which stops the per-frame writes until a scrollbar scrolls. At that point the
 * remaining scrollbars are synced from the controller with their handler detached.
 */
using System;
using UnityEngine;

public class HullyGullyPanelGUI : BasicPanelRideGUI {

    private HullyGullyRideController hullyGullyRideController;

    public tk2dUIScrollbar dreherMotorSlider;
    public tk2dUIScrollbar gondelMotorSlider;
    public tk2dUIScrollbar gondelHubMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public tk2dUIItem parkButton;
    public tk2dUIToggleButtonX gondolaLLToggle;

    private bool isParking = false;


    // Use this for initialization
	void Awake () {
		hullyGullyRideController = FindObjectOfType(typeof(HullyGullyRideController)) as HullyGullyRideController;
        this.initalize();
        this.registerEvents();
	}

    private void initalize()
    {
        // These are the neutral positions. 0.5 maps to factor 0 on the -1..1 rotation and gondola
        // ranges, and 0 is hub factor 0.
        this.dreherMotorSlider.Value = 0.5f;
        this.gondelMotorSlider.Value = 0.5f;
        this.gondelHubMotorSlider.Value = 0;
    }

    private void registerEvents()
    {
        this.restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        this.parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
        dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        gondelHubMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        gondolaLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
    }
	// Update is called once per frame
	void Update () {

        if (!isParking)
        {
            hullyGullyRideController.setDreherSpeedFactor(CalcFactorValueToApply(-1, 1, dreherMotorSlider.Value));
            hullyGullyRideController.setSpeedFactorOfGondel(CalcFactorValueToApply(-1, 1, gondelMotorSlider.Value));
            // Hub value rounded to two decimals, e.g. 0.456 becomes 0.46.
            hullyGullyRideController.setHubFactor(Mathf.Round(gondelHubMotorSlider.Value * 100f) / 100f);
        }
	}

    /// <summary>
    /// Mathf.Lerp clamps val to 0..1, and results within 0.05 of zero become 0. Over -1..1, val
    /// 0.51 gives 0.02 and so returns 0, while val 0.25 gives -0.5.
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
        // isParking is set last, after initalize and park, so an OnScroll raised by resetting the
        // scrollbars cannot leave the flag cleared.
        this.initalize();
        this.hullyGullyRideController.park();
        this.isParking = true;
    }


    /// <summary>
    /// The single running-light toggle flips the pause of group 0.
    /// </summary>
    void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        this.hullyGullyRideController.togglePauseOfLauflichterOfGroup(0);
    }

    /// <summary>
    /// setRestraints may refuse the change, so the toggle is set to the real restraint state
    /// without raising OnToggle.
    /// </summary>
    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        hullyGullyRideController.setRestraints(obj.IsOn);
        obj.setIsOnWithoutEvents(hullyGullyRideController.restraintsAreClosingOrClosed());
    }

    /// <summary>
    /// Brings the view in line with the ride: all scrollbars first, then the restraint and
    /// running-light toggles, written without events.
    /// </summary>
    protected override void customOvertakeRideStatus()
    {
        // overtake slider values first - hullyGullyController needs to be update first
        this.overtakeSliderValues(null);

        this.restraintToggle.setIsOnWithoutEvents(hullyGullyRideController.restraintsAreClosingOrClosed());

        this.gondolaLLToggle.setIsOnWithoutEvents(hullyGullyRideController.isLaufLichterGroupOn(0));
    }

    private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
    {
        // Each block skips the scrollbar that started the sync. The handler is detached during the
        // write, so the new Value does not count as user input or start another sync.
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider))
        {
            dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            // quick and dirty fix
            dreherMotorSlider.Value = this.calcScrollbarValueToApply(-1f, 1f, hullyGullyRideController.getDreherSpeedFactor());
            dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(gondelMotorSlider))
        {
            gondelMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            // getTargetSpeedOfGondels, with its default true, reports the gondola factor minus the
            // controller's rotation compensation. This puts the scrollbar back in the range the
            // user sets.
            gondelMotorSlider.Value = this.calcScrollbarValueToApply(-1f, 1f, hullyGullyRideController.getTargetSpeedOfGondels());
            gondelMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(gondelHubMotorSlider))
        {
            gondelHubMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            gondelHubMotorSlider.Value = hullyGullyRideController.getHubFactor();
            gondelHubMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
    }
    /// <summary>
    /// Clamped inverse of Mathf.Lerp, so factor -0.5 over -1..1 gives position 0.25.
    /// </summary>
    private float calcScrollbarValueToApply(float min, float max, float val)
    {
        return Mathf.InverseLerp(min, max, val);
    }
}

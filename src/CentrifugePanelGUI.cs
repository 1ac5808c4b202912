/*
 * Turns the centrifuge panel's sliders and toggles into calls on the scene's
 * CentrifugeRideController, and mirrors the ride's state back onto them. Update pushes the dreher,
 * mast and lift slider values every frame unless a park is in progress. The park button resets the
 * sliders and sets isParking, which stops that push. The next slider the user moves ends parking,
 * and first copies the controller's current values into the other sliders. Restraint and light
 * toggles forward each change, and the restraint toggle is then set to the state the controller
 * actually reached.
 */
using UnityEngine;

public class CentrifugePanelGUI : BasicPanelRideGUI
{
    private CentrifugeRideController centrifugeController;
    public tk2dUIScrollbar dreherMotorSlider;
    public tk2dUIScrollbar mastMotorSlider;
    public tk2dUIScrollbar liftSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public tk2dUIItem parkButton;
    public tk2dUIToggleButtonX dreherLLToggle;
    public tk2dUIToggleButtonX mastLLToggle;
    private bool isParking;

    private void Awake()
    {
        centrifugeController = (CentrifugeRideController)FindObjectOfType(typeof(CentrifugeRideController));
        // Sliders are reset before any handler is attached, so this first reset never reaches
        // HandleSliderOnScrollStopsParking.
        initalize();
        registerEvents();
    }

    private void initalize()
    {
        dreherMotorSlider.Value = 0f;
        // The mast slider covers -1..1, so 0.5 is its centre, which CalcFactorValueToApply turns
        // into speed 0.
        mastMotorSlider.Value = 0.5f;
        liftSlider.Value = 0f;
    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
        dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        mastMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        liftSlider.OnScroll += HandleSliderOnScrollStopsParking;
        dreherLLToggle.OnToggle += HandleDreherLLToggleOnToggle;
        mastLLToggle.OnToggle += HandleMastLLToggleOnToggle;
    }

    private void Update()
    {
        if (!isParking)
        {
            centrifugeController.setDreherSpeedFactor(dreherMotorSlider.Value);
            centrifugeController.setMastMotorSpeedFactor(CalcFactorValueToApply(-1, 1, mastMotorSlider.Value));
            // The lift value is rounded to two decimals, e.g. 0.4567 becomes 0.46.
            centrifugeController.setLiftFactor(Mathf.Round(liftSlider.Value * 100f) / 100f);
        }
    }

    /// <summary>
    /// Maps val from 0..1 onto min..max and treats results within 0.05 of zero as zero, so the
    /// slider centre reliably stops the motor; with -1..1, 0.52 gives 0.04 and returns 0, while 0.6
    /// returns 0.2.
    /// </summary>
    private float CalcFactorValueToApply(float min, float max, float val)
    {
        float valToApply = Mathf.Lerp(min, max, val);
        if (Mathf.Abs(valToApply) > 0.05f)
        {
            return valToApply;
        }
        return 0f;
    }

    private void HandleMastLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        centrifugeController.togglePauseOfLauflichterOfGroup(0);
    }

    /// <summary>
    /// The moved slider keeps the user's value, and the others take the controller's current
    /// values, so the motors resume from where the park left them.
    /// </summary>
    private void HandleSliderOnScrollStopsParking(tk2dUIScrollbar obj)
    {
        if (isParking)
        {
            overtakeSliderValues(obj);
        }
        isParking = false;
    }

    private void HandleParkButtonOnClickUIItem(tk2dUIItem obj)
    {
        // isParking is set last, so it ends true whatever scroll handlers the slider reset raises.
        initalize();
        centrifugeController.park();
        isParking = true;
    }

    private void HandleDreherLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        centrifugeController.togglePauseOfLauflichterOfGroup(1);
    }


    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        centrifugeController.setRestraints(obj.IsOn);
        // Shows the controller's real state without raising OnToggle again, so a refused request
        // snaps the toggle back.
        obj.setIsOnWithoutEvents(centrifugeController.restraintsAreClosingOrClosed());
    }

    protected override void customOvertakeRideStatus()
    {
        overtakeSliderValues();
        restraintToggle.setIsOnWithoutEvents(centrifugeController.restraintsAreClosingOrClosed());
        dreherLLToggle.setIsOnWithoutEvents(centrifugeController.isLaufLichterGroupOn(1));
    }

    /// <summary>
    /// Each slider is detached from HandleSliderOnScrollStopsParking while its value is set, so
    /// writing it from code cannot end a park; a null exceptFrom updates all three.
    /// </summary>
    private void overtakeSliderValues(MonoBehaviour exceptFrom = null)
    {
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(dreherMotorSlider))
        {
            dreherMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            dreherMotorSlider.Value = centrifugeController.getDreherSpeedFactor();
            dreherMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(mastMotorSlider))
        {
            mastMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            // Reverses the mapping in CalcFactorValueToApply, e.g. a speed factor of 0.2 gives
            // slider value 0.6.
            mastMotorSlider.Value = calcScrollbarValueToApply(-1f, 1, centrifugeController.getMastMotorSpeedFactor());
            mastMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
        if (exceptFrom == null || exceptFrom != null && !exceptFrom.Equals(liftSlider))
        {
            liftSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            liftSlider.Value = centrifugeController.getLiftFactor();
            liftSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
    }

    private float calcScrollbarValueToApply(float min, float max, float val)
    {
        return Mathf.InverseLerp(min, max, val);
    }
}

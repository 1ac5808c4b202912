/*
 * Panel controls for the pirate boat: a scrollbar sets the main motor, and toggles drive the
 * restraints and three running-light groups. A park button sends the motor to 0 and zeroes the
 * scrollbar. Update passes the scrollbar to the controller each frame except while parking.
 * Parking holds until the scrollbar is scrolled again. Restraint and light toggles forward to the
 * controller. customOvertakeRideStatus writes the controller's state back into every control
 * without raising events.
 */
using UnityEngine;

public class PirateBoatPanelGUI : BasicPanelRideGUI
{
    private PirateBoatController pirateBoatController;

    public tk2dUIScrollbar hauptMotorSlider;
    public tk2dUIToggleButtonX restraintToggle, stageLLToggle, backLLToggle, gondelLLToggle;
    public tk2dUIItem parkButton;

    /// <summary>
    /// Set by the park button and cleared by the next scroll; while set, Update leaves the
    /// controller's parking target alone.
    /// </summary>
    private bool isParking;

    private void Awake()
    {
        pirateBoatController = FindObjectOfType(typeof(PirateBoatController)) as PirateBoatController;
        initalize();
        registerEvents();
    }

    private void initalize()
    {
        // Also run on every park click, so the scrollbar reads 0 to match the parking target.
        hauptMotorSlider.Value = 0.0f;
    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        parkButton.OnClickUIItem += HandleParkButtonOnClickUIItem;
        hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        stageLLToggle.OnToggle += HandleStageLLToggleOnToggle;
        backLLToggle.OnToggle += HandleBackLLToggleOnToggle;
        gondelLLToggle.OnToggle += HandleGondelLLToggleOnToggle;
    }

    private void Update()
    {
        if (!isParking)
        {
            // Skipping while parking keeps the old scrollbar value from overriding the target of 0
            // set by park().
            pirateBoatController.setHauptMotorSpeedFactor(hauptMotorSlider.Value);
        }
    }

    private void HandleStageLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        pirateBoatController.togglePauseOfLauflichterOfGroup((int)PirateBoatController.RIDE_OBJECT_GROUPS.STAGE);
    }

    private void HandleBackLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        pirateBoatController.togglePauseOfLauflichterOfGroup((int)PirateBoatController.RIDE_OBJECT_GROUPS.BACK);
    }

    private void HandleGondelLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        pirateBoatController.togglePauseOfLauflichterOfGroup((int)PirateBoatController.RIDE_OBJECT_GROUPS.GONDEL);
    }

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
        // isParking is set last, so any scroll event raised by zeroing the scrollbar cannot leave
        // it cleared.
        initalize();
        pirateBoatController.park();
        isParking = true;
    }

    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        pirateBoatController.setRestraints(obj.IsOn);
        // setRestraints may refuse, for example while the boat still swings, so the toggle is
        // snapped to the actual state without re-raising OnToggle.
        obj.setIsOnWithoutEvents(pirateBoatController.restraintsAreClosingOrClosed());
    }

    protected override void customOvertakeRideStatus()
    {
        overtakeSliderValues();
		restraintToggle.setIsOnWithoutEvents(pirateBoatController.restraintsAreClosingOrClosed());
        stageLLToggle.setIsOnWithoutEvents(pirateBoatController.isLaufLichterGroupOn((int)PirateBoatController.RIDE_OBJECT_GROUPS.STAGE));
        backLLToggle.setIsOnWithoutEvents(pirateBoatController.isLaufLichterGroupOn((int)PirateBoatController.RIDE_OBJECT_GROUPS.BACK));
        gondelLLToggle.setIsOnWithoutEvents(pirateBoatController.isLaufLichterGroupOn((int)PirateBoatController.RIDE_OBJECT_GROUPS.GONDEL));
    }

    private void overtakeSliderValues(object exceptFrom = null)
    {
        // A null exceptFrom always resyncs. Otherwise the resync is skipped when exceptFrom is the
        // hauptMotorSlider itself.
        if (exceptFrom == null || (exceptFrom != null && !exceptFrom.Equals(hauptMotorSlider)))
        {
            // Unsubscribing while assigning Value keeps this write from reaching
            // HandleSliderOnScrollStopsParking and clearing isParking.
            hauptMotorSlider.OnScroll -= HandleSliderOnScrollStopsParking;
            hauptMotorSlider.Value = pirateBoatController.getHauptMotorSpeedFactor();
            hauptMotorSlider.OnScroll += HandleSliderOnScrollStopsParking;
        }
    }
}

/*
 * Panel controls for the outer space ride: a speed scrollbar, a hold-to-lift button and toggles
 * for the restraints and two running-light groups, all wired to the OuterSpaceRideController found
 * in the scene at Awake. Update pushes the slider value and the button's pressed state into the
 * controller every frame, so the controller decides whether lifting actually happens. Toggle
 * handlers forward to the controller. customOvertakeRideStatus copies the controller's current
 * state back into every control without raising toggle events.
 */
using UnityEngine;

public class OuterSpacePanelGUI : BasicPanelRideGUI
{
    private OuterSpaceRideController outerSpaceController;
    public tk2dUIScrollbar speedSlider;
    public tk2dUIItem liftButton;
    public tk2dUIToggleButtonX restraintToggle, mastLLToggle, backLLToggle;

    private void Awake()
    {
        outerSpaceController = FindObjectOfType(typeof(OuterSpaceRideController)) as OuterSpaceRideController;
        registerEvents();
    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        backLLToggle.OnToggle += HandleBackLLToggleOnToggle;
        mastLLToggle.OnToggle += HandleMastOnToggle;
        liftButton.OnReleaseUIItem += HandleLiftButtonOnReleaseUIItem;
        liftButton.OnDownUIItem += HandleLiftButtonOnDownUIItem;
    }

    private void Update()
    {
        // Sent every frame, even when unchanged. setLiftActive refuses and resets the lift while
        // restraints are fully open, so holding the button only lifts when allowed.
        outerSpaceController.setShotSpeedValue(speedSlider.Value);
        outerSpaceController.setLiftActive(liftButton.IsPressed);
    }

    private void HandleLiftButtonOnReleaseUIItem(tk2dUIItem obj)
    {
        // Only the button's toggle look follows press and release. The lift itself comes from
        // IsPressed in Update.
        obj.GetComponent<tk2dUIToggleButton>().IsOn = false;
    }

    private void HandleLiftButtonOnDownUIItem(tk2dUIItem obj)
    {
        obj.GetComponent<tk2dUIToggleButton>().IsOn = true;
    }

    private void HandleMastOnToggle(tk2dUIToggleButtonX obj)
    {
        // Each click flips the pause state of the group, so the toggle and the lights stay in step
        // only after customOvertakeRideStatus has synced them.
        outerSpaceController.togglePauseOfLauflichterOfGroup((int)OuterSpaceRideController.RIDE_OBJECT_GROUPS.MAST);
    }

    private void HandleBackLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        outerSpaceController.togglePauseOfLauflichterOfGroup((int)OuterSpaceRideController.RIDE_OBJECT_GROUPS.BACK);
    }

    private void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        outerSpaceController.setRestraints(obj.IsOn);
        // setRestraints can refuse to move the restraints while the gondola is off the ground, so
        // the toggle is snapped to the real state. Doing it without events keeps this handler from
        // running again.
        obj.setIsOnWithoutEvents(outerSpaceController.restraintsAreClosingOrClosed());
    }

    protected override void customOvertakeRideStatus()
    {
        speedSlider.Value = outerSpaceController.getShotSpeedValue();
        restraintToggle.setIsOnWithoutEvents(outerSpaceController.restraintsAreClosingOrClosed());
        mastLLToggle.setIsOnWithoutEvents(outerSpaceController.isLaufLichterGroupOn((int)OuterSpaceRideController.RIDE_OBJECT_GROUPS.MAST));
        backLLToggle.setIsOnWithoutEvents(outerSpaceController.isLaufLichterGroupOn((int)OuterSpaceRideController.RIDE_OBJECT_GROUPS.BACK));
    }

}

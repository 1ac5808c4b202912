/*
 * Panel console for the freestyle ride. Update pushes both scrollbar values to the
 * FreestyleRideController every frame, with no park flag. Each running-light toggle flips one
 * group. The restraint and brake toggles are rewritten from the controller after each request, so
 * a refused change snaps back.
 */
using UnityEngine;

public class FreestylePanelGUI : BasicPanelRideGUI
{
    private FreestyleRideController freestyleController;

    public tk2dUIScrollbar dreherMotorSlider;
    public tk2dUIScrollbar kreuzeMotorSlider;
    public tk2dUIToggleButtonX restraintToggle;
    public tk2dUIToggleButtonX gondelBrakeToggle;
    public tk2dUIToggleButtonX gondolasLLToggle;
    public tk2dUIToggleButtonX backLLToggle;
    public tk2dUIToggleButtonX kreuzLLToggle;

    void Awake()
    {
        freestyleController = FindObjectOfType(typeof (FreestyleRideController)) as FreestyleRideController;
        registerEvents();

    }

    private void registerEvents()
    {
        restraintToggle.OnToggle += HandleRestraintToggleOnToggle;
        gondolasLLToggle.OnToggle += HandleGondolaLLToggleOnToggle;
        backLLToggle.OnToggle += HandleBackLLToggleOnToggle;
        kreuzLLToggle.OnToggle += HandleKreuzLLOnToggle;
        gondelBrakeToggle.OnToggle += HandleGondelBrakeToggleOnToggle;
    }


    void Update()
    {
        // Both values are passed unconverted, and the controller negates the dreher value.
        freestyleController.setDreherSpeedFactor(dreherMotorSlider.Value);
        freestyleController.setSpeedFactorOfKreuze(kreuzeMotorSlider.Value);
    }

    void HandleKreuzLLOnToggle(tk2dUIToggleButtonX obj)
    {
        freestyleController.togglePauseOfLauflichterOfGroup(2);
    }

    void HandleGondelBrakeToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        if (obj.IsOn)
        {
            freestyleController.setGondelBrake(true);
        }
        else
        {
            freestyleController.setGondelBrake(false);
        }
        // Example: restraints open and the player releases the brake. setGondelBrake shows the
        // hint, the flag stays true, and the toggle returns to on.
        obj.setIsOnWithoutEvents(freestyleController.isGondelBrakeActivated);
    }

    void HandleBackLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        freestyleController.togglePauseOfLauflichterOfGroup(1);
    }

    void HandleGondolaLLToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        freestyleController.togglePauseOfLauflichterOfGroup(0);
    }

    void HandleRestraintToggleOnToggle(tk2dUIToggleButtonX obj)
    {
        freestyleController.setRestraints(obj.IsOn);
        // The restraints toggle only when the ride is parked with the brake on. Otherwise the
        // toggle returns to the unchanged state.
        obj.setIsOnWithoutEvents(freestyleController.restraintsAreClosingOrClosed());
    }

    protected override void customOvertakeRideStatus()
    {
        // Reversed bounds (0 to -1) undo the negation that setDreherSpeedFactor applies, so the
        // scrollbar shows the value the player set.
        dreherMotorSlider.Value = FRSGUIHelper.calcScrollbarValueToApply(0, -1, freestyleController.getDreherSpeedFactor());
        kreuzeMotorSlider.Value = freestyleController.getSpeedOfKreuze();

        restraintToggle.setIsOnWithoutEvents(freestyleController.restraintsAreClosingOrClosed());
        gondelBrakeToggle.setIsOnWithoutEvents(freestyleController.isGondelBrakeActivated);
        gondolasLLToggle.setIsOnWithoutEvents(freestyleController.isLaufLichterGroupOn(0));
        backLLToggle.setIsOnWithoutEvents(freestyleController.isLaufLichterGroupOn(1));
        kreuzLLToggle.setIsOnWithoutEvents(freestyleController.isLaufLichterGroupOn(2));
    }
}

/*
 * Runs the outer space ride: a VerticalGondelShot lifts and drops the gondola, and a
 * ComplexMovingRestraintController opens and closes the restraints. The two gate each other:
 * restraints toggle only while the gondola sits at its start height, and lifting is refused while
 * the restraints are fully open. Refused requests show a hint through HintGUI. PeopleController is
 * told to show riders when restraints close and to let them out otherwise.
 */
using UnityEngine;

public class OuterSpaceRideController : BasicRideController
{
    public enum RIDE_OBJECT_GROUPS { MAST, BACK }
    public VerticalGondelShot verticalGondelShot;
    public ComplexMovingRestraintController restraintController;

    public override bool isParked()
    {
        // An exact zero works because the shot clamps y to its start height, so a finished fall
        // gives (start - start) / maxHeight = 0.
        return verticalGondelShot.getHeightPercentage() == 0.0f;
    }

    public override bool isInInitialState()
    {
        return isParked() && restraintController.isOpened();
    }

    private void toggleRestraint()
    {
        if (isParked())
        {
            restraintController.toggle();
        }
    }

    public void setRestraints(bool r)
    {
        // The requested value r is not used to pick a direction: the restraints simply flip if
        // parked. r only decides the hint below.
        toggleRestraint();

        // Asking to open (r false) while restraints are neither opening nor open means the toggle
        // was refused because the gondola is not down.
        if (!r && !restraintsAreOpeningOrOpened())
        {
            HintGUI.getInstance().showTextHint(Localization.Instance.s("wait_until_gondola_back_in_initial_state", "Wait until the gondola is back in inital state."), 4.0f);
        }

        // State is read after the toggle, so a restraint that just started closing counts as
        // closed here.
        if (restraintsAreClosingOrClosed())
        {
            PeopleController.Instance.startShowingPeople(0.0f, 1.0f);
        }
        else
        {
            PeopleController.Instance.rideGotOpened();
        }
    }

    public bool restraintsAreClosingOrClosed()
    {
        return restraintController.isClosing() || restraintController.isClosed();
    }

    public bool restraintsAreOpeningOrOpened()
    {
        return restraintController.isOpening() || restraintController.isOpened();
    }

    public bool movementAllowed()
    {
        // Closing, closed and opening all allow movement; only a fully opened restraint blocks it.
        return !restraintController.isOpened();
    }

    public void setLiftActive(bool val)
    {
        if (movementAllowed())
        {
            // With speed 0 the lift is still set, but getShotSpeed gives 0 × maxSpeed = 0, so the
            // gondola does not rise; the hint explains why.
            if (val && getShotSpeedValue() == 0.0f)
            {
                HintGUI.getInstance().showTextHint(Localization.Instance.s("set_speed_before_lifting", "Set the speed before lifting."), 4.0f);
            }
            verticalGondelShot.lift = val;
        }
        else
        {
            if (val)
            {
                // Forcing lift off lets the gondola fall back even if lift had been set before the
                // restraints opened.
                verticalGondelShot.lift = false;
                HintGUI.getInstance().showTextHint(Localization.Instance.s("close_restraints_before_shot", "Close restraints before using the lift."), 4.0f);
            }
        }
    }

    public void setShotSpeedValue(float val)
    {
        verticalGondelShot.speedValue = val;
    }

    public float getShotSpeedValue()
    {
        return verticalGondelShot.speedValue;
    }

    public float getHeightValue()
    {
        return verticalGondelShot.getHeightPercentage();
    }
}

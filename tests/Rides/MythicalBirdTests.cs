// Job: operating the mythical bird with its compact bar and panel; the hub lifts only above 80 % speed.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the ride only through named UI objects and simulated time, then reads the resulting state
/// back from the ride's controllers.
/// </summary>
public class MythicalBirdTests : SceneTest {
	[Fact]
	public void RunsLiftsTheBirdsAboveEightyPercentAndParks() {
		Load("MythicalBird");
		MythicalBirdRideController ride = Get<MythicalBirdRideController>();
		AdjustableHubController hub = ride.hubController;
		// The turner's transform is kept so its y rotation can be compared before and after a run,
		// showing whether it moves or stands still.
		Transform dreher = Driver.Find("dreher").transform;
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();

		// Restraints are closed first, and the four simulated seconds let the closing finish
		// before it is checked.
		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());

		// Below 80 % the hub stops at half way and the hint says why.
		Driver.Slide("dreherMotorSlider", 0.5f);
		Driver.Slide("hubMotorSlider", 1);
		UnityPlayer.Run(2);
		// Half of the turner slider gives 25, and full slider gives 50 below. Even with the hub
		// slider at 1, the factor reads 0.5 and the angle about 15, half of the roughly 30 reached
		// later.
		Assert.Equal(25, ride.dreherMotorController.getSpeed());
		Assert.Equal(0.5f, hub.getHubFactor());
		Assert.InRange(hub.getCurrentAngle(), 14, 16);
		Assert.StartsWith("The main engine must be running at least 80%", hint.text);

		// The snapshot is taken before the speed rises, so the NotEqual below shows the turner
		// turned during those two seconds.
		float angle = dreher.localEulerAngles.y;
		Driver.Slide("dreherMotorSlider", 1);
		UnityPlayer.Run(2);
		Assert.Equal(50, ride.dreherMotorController.getSpeed());
		Assert.Equal(1, hub.getHubFactor());
		Assert.InRange(hub.getCurrentAngle(), 29, 30);
		Assert.NotEqual(angle, dreher.localEulerAngles.y);

		// Opening the restraints while running is refused.
		Driver.Click("restraintToggle");
		Assert.Equal("Please park ride first.", hint.text);
		Assert.True(ride.restraintController.isClosed());
		// The toggle must also snap back on, so the button does not show open restraints while
		// they are really closed.
		Assert.True(Driver.Find("restraintToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);
		Assert.Equal(50, ride.dreherMotorController.getSpeed());

		Driver.Click("panelGuiButton");
		// The park button sits on the panel, so the panel is opened first.
		Driver.Click("MythicalBirdPanelGUI/parkButton");
		UnityPlayer.Run(3);
		Assert.Equal(0, ride.dreherMotorController.getSpeed());
		Assert.True(ride.hubIsParked());
		angle = dreher.localEulerAngles.y;
		// One more second with an unchanged angle shows the turner is held still, not merely
		// slowing.
		UnityPlayer.Run(1);
		Assert.Equal(angle, dreher.localEulerAngles.y);

		// The panel's own restraint toggle is used here, so it must act on the same ride as the
		// compact bar's toggle.
		Driver.Click("MythicalBirdPanelGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

// Job: operating the T-scan with its compact bar and panel: mast up, run arm and turner, park, mast down.
using UnityEngine;
using Xunit;

public class TScanTests : SceneTest {
	[Fact]
	public void RaisesTheMastRunsParksAndLowersIt() {
		Load("TScan");
		TScanRideController ride = Get<TScanRideController>();
		// The arm's y rotation is compared later to show that the ride turns.
		Transform arm = Driver.Find("Arm").transform;
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();

		// The mast is refused while the restraints are open.
		Driver.Click("mainHubToggle");
		Assert.Equal("Please close restraints first, before using the main lift.", hint.text);
		Assert.False(Driver.Find("mainHubToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);
		UnityPlayer.Run(1);
		// One second after the refused click, the hub still reports parked.
		Assert.True(ride.hubIsParked());

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());
		Driver.Click("mainHubToggle");
		UnityPlayer.Run(1);
		Assert.True(ride.isHubSafeUp());
		// This checks the raw quaternion x component, not an angle: at most -0.1 while the mast is
		// up, and at least 0 once it is lowered again.
		Assert.True(ride.hubController.transform.localRotation.x <= -0.1f);

		Driver.Slide("hauptMotorSlider", 1);
		Driver.Slide("dreherMotorSlider", 0.75f);
		UnityPlayer.Run(2);
		Assert.Equal(50, ride.hauptMotorController.getSpeed());
		// At 0.75 the turner slider gives 25, while the main slider at 1 gives 50. This fits a
		// turner range of -50 to 50 with zero at the middle.
		Assert.Equal(25, ride.dreherMotorController.getSpeed());
		float angle = arm.localEulerAngles.y;
		UnityPlayer.Run(0.5f);
		Assert.NotEqual(angle, arm.localEulerAngles.y);

		Driver.Click("parkButton");
		// Forty seconds let the park finish. Both motors then read speed 0.
		UnityPlayer.Run(40);
		Assert.True(ride.hauptMotorController.isParked());
		Assert.Equal(0, ride.hauptMotorController.getSpeed());
		Assert.Equal(0, ride.dreherMotorController.getSpeed());

		// The mast is lowered only after the motors have parked.
		Driver.Click("mainHubToggle");
		UnityPlayer.Run(1);
		Assert.True(ride.hubIsParked());
		Assert.True(ride.hubController.transform.localRotation.x >= 0);

		Driver.Click("panelGuiButton");
		// The restraints are opened through the panel's toggle, and four seconds let them finish.
		Driver.Click("TScanPanelGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

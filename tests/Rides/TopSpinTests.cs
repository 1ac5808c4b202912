// Job: operate the top spin with its compact bar and its panel, and count its loops.
using UnityEngine;
using Xunit;

public class TopSpinTests : SceneTest {
	static string Hint() => Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text;

	[Fact]
	public void BrakeLoopsTemporaryStopFountainsAndPark() {
		Load("TopSpin");
		TopSpinRideController ride = Get<TopSpinRideController>();
		Transform gondel = ride.gondelController.transform;
		Driver.Click("TopSpinCompactGUI/gondelBrakeToggle");
		Assert.Equal("Please close restraints first, before deactivating brake.", Hint());
		Assert.True(ride.isGondelBreakActivated());
		Assert.True(Driver.Find("TopSpinCompactGUI/gondelBrakeToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);

		Driver.Click("TopSpinCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());
		Driver.Click("TopSpinCompactGUI/gondelBrakeToggle");
		Assert.False(ride.isGondelBreakActivated());
		TopSpinStatus status = Get<TopSpinStatus>();
		UnityPlayer.Run(4);
		Assert.Equal(0, status.loops);
		Driver.Slide("TopSpinCompactGUI/hauptMotorSlider", 1);
		UnityPlayer.Run(10);
		Assert.Equal(120, ride.armController.getSpeed());
		Assert.True(status.loops >= 2);
		// Paused and back, a new session begins and the first one's loops stay in the average.
		int session = status.loops;
		UnityPlayer.Pause();
		UnityPlayer.Step();
		Assert.Equal((session + status.loops) / 2, PlayerPrefs.GetInt("tspin_avgLoops"));
		// The on-board camera rides round with the gondola.
		Driver.Slide("TopSpinCompactGUI/cameraSlider", 1);
		Assert.Equal(gondel.position, Driver.Find("camera2").transform.position);
		Assert.NotEqual(2, gondel.position.y, 1);

		Driver.Click("TopSpinCompactGUI/restraintToggle");
		Assert.Equal("Please park ride first and activate brake.", Hint());
		Assert.True(ride.restraintController.isClosed());

		Driver.Press("TopSpinCompactGUI/tempStopButton");
		UnityPlayer.Run(1);
		Driver.Release("TopSpinCompactGUI/tempStopButton");
		UnityPlayer.Run(1.5f);
		Assert.Equal(120, ride.armController.getSpeed());

		Driver.Click("panelGuiButton");
		Assert.Equal("This session: " + status.loops, Driver.Find("loopingSession").GetComponent<tk2dTextMesh>().text);
		Driver.Press("TopSpinPanelGUI/fontainButton");
		Assert.True(ride.waterFountains[1].emit);
		Driver.Release("TopSpinPanelGUI/fontainButton");
		Assert.False(ride.waterFountains[1].emit);

		// Parked from 50 degrees at full speed, the arm once stopped upside down.
		while (Mathf.Abs(Mathf.DeltaAngle(50, ride.armController.transform.localEulerAngles.z)) > 2) {
			UnityPlayer.Step();
		}
		Driver.Click("TopSpinPanelGUI/parkButton");
		UnityPlayer.Run(30);
		int loops = status.loops;
		Assert.InRange(Mathf.DeltaAngle(0, ride.armController.transform.localEulerAngles.z), -0.7f, 0.07f);
		// The gondola hangs at the bottom, swinging out on its light bearing; braked as it passes, it is parked.
		Assert.Equal(2, gondel.position.y, 1);
		UnityPlayer.Run(60);
		while (Mathf.Abs(Mathf.DeltaAngle(0, gondel.localEulerAngles.x)) > 1) {
			UnityPlayer.Step();
		}
		Assert.False(ride.isParked());
		Driver.Click("TopSpinPanelGUI/gondelBrakeToggle");
		UnityPlayer.Run(1);
		Assert.True(ride.isParked());
		Quaternion held = gondel.localRotation;
		UnityPlayer.Run(1);
		Assert.Equal(held, gondel.localRotation);
		Driver.Click("TopSpinPanelGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState() && ride.restraintController.isOpened());
		Assert.Equal(loops, status.loops);
	}

	[Fact]
	public void ARepeatedBrakeHoldsToTheArmAndOnlyTheBottomCountsAsBottom() {
		Load("TopSpin");
		TopSpinRideController ride = Get<TopSpinRideController>();
		UnityPlayer.Run(0.5f);
		ride.activateBreak();
		UnityPlayer.Run(0.5f);
		Assert.Equal(ride.gondelController.arm.rigidbody, ride.gondelController.GetComponent<FixedJoint>().connectedBody);
		Assert.True(ride.armController.isAtBottom() && ride.gondelController.isAtBottom());
		// Turned over the top the other way round, neither is at the bottom.
		ride.armController.transform.localRotation = Quaternion.Euler(0, 0, -170);
		ride.gondelController.transform.localRotation = Quaternion.Euler(-170, 0, 0);
		Assert.False(ride.armController.isAtBottom());
		Assert.False(ride.gondelController.isAtBottom());
	}
}

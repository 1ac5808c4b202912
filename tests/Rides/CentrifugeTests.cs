// Job: operate the centrifuge with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class CentrifugeTests : SceneTest {
	[Fact]
	public void LiftMotorsParkAndRefusedOpening() {
		Load("Centrifuge");
		CentrifugeRideController ride = Get<CentrifugeRideController>();
		AdjustableVerticalHubController lift = ride.liftController;
		// The restraints close at once, without running the player.
		Driver.Click("CentrifugeCompactGUI/restraintToggle");
		Assert.True(ride.restraintController.isClosed());

		// Engines stay at 30 % while the lift is low; the lift stops at 70 % unless the dreher runs at 100 %.
		Driver.Slide("dreherMotorSlider", 0.8f);
		Driver.Slide("mastMotorSlider", 1);
		UnityPlayer.Run(1);
		// With the lift still low both engines are held to a factor of 0.3.
		Assert.Equal(0.3f, ride.getDreherSpeedFactor(), 3);
		Assert.Equal(0.3f, ride.getMastMotorSpeedFactor(), 3);
		Driver.Slide("liftSlider", 1);
		UnityPlayer.Run(3);
		Assert.Equal("In order to fully move the lift to the top, please set all engines to 100%.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		// The lift stops at 0.7 because the dreher is at 80 %: its speed is 0.8 × 50 = 40 while
		// the mast at 100 % gives 50.
		Assert.Equal(0.7f, lift.getProgress(), 1);
		Assert.Equal(40, ride.dreherMotorController.getSpeed());
		Assert.Equal(50, ride.mastMotorController.getSpeed());
		Driver.Slide("dreherMotorSlider", 1);
		UnityPlayer.Run(2);
		// With the dreher at 100 % the lift goes on to the top.
		Assert.Equal(1, lift.getProgress(), 2);
		float dreher = ride.dreherMotorController.transform.localEulerAngles.y, mast = ride.mastMotorController.transform.localEulerAngles.y;
		UnityPlayer.Run(1);
		// At full speed both turn 50 degrees in one second.
		Assert.Equal(50, Mathf.DeltaAngle(dreher, ride.dreherMotorController.transform.localEulerAngles.y), 0);
		Assert.Equal(50, Mathf.DeltaAngle(mast, ride.mastMotorController.transform.localEulerAngles.y), 0);

		Driver.Click("CentrifugeCompactGUI/restraintToggle");
		Assert.Equal("Please park ride first.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(ride.restraintController.isClosed());

		Driver.Click("panelGuiButton");
		Driver.Click("CentrifugePanelGUI/parkButton");
		// Parking also lowers the lift back to progress 0.
		UnityPlayer.Run(4);
		Assert.True(ride.isParked());
		Assert.Equal(0, lift.getProgress(), 2);
		Driver.Click("CentrifugePanelGUI/closeButton");
		// The turner's running lights paused from the compact bar show in the panel's toggle.
		Driver.Slide("lauflichtSlider", 1);
		Driver.Click("panelGuiButton");
		// Slider value 1 switches off running-light group 1, and the panel's toggle follows.
		Assert.False(ride.isLaufLichterGroupOn(1));
		Assert.False(Driver.Find("dreherLLToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);
		Driver.Click("CentrifugePanelGUI/closeButton");
		Driver.Click("CentrifugeCompactGUI/restraintToggle");
		// Here the restraints open without running the player, leaving the ride in its initial
		// state.
		Assert.True(ride.isInInitialState());
	}
}

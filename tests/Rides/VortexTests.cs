// Job: operate the vortex with its compact bar and panel: restraints, hub, motors, park.
using UnityEngine;
using Xunit;

public class VortexTests : SceneTest {
	static bool On(string name) => Driver.Find(name).GetComponent<tk2dUIToggleButtonX>().IsOn;

	[Fact]
	public void RaisesTheHubRunsParksAndLowers() {
		Load("Vortex");
		VortexRideController ride = Get<VortexRideController>();
		AdjustableHubController hub = ride.hubController;
		Transform dreher = ride.dreherMotorController.transform;
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();

		// The hub is refused while the restraints are open.
		Driver.Click("mainHubToggle");
		Assert.Equal("Please close restraints first, before using the main lift.", hint.text);
		Assert.False(On("mainHubToggle"));
		UnityPlayer.Run(1);
		// A knob pressed and let go without moving keeps the slider's starting value.
		Driver.Press("dreherMotorSlider/thumbBtn");
		Driver.Release("dreherMotorSlider/thumbBtn");
		Assert.Equal(0.5f, Driver.Find("dreherMotorSlider").GetComponent<SnappingSlider>().Value);
		Assert.Equal(0, hub.getCurrentAngle());

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed() && On("restraintToggle"));

		// The hub tilts up at 10 degrees a second; the motors run only once it is up.
		Driver.Click("mainHubToggle");
		Assert.True(On("mainHubToggle"));
		Driver.Slide("dreherMotorSlider", 1);
		Driver.Slide("gondelMotorSlider", 0);
		Driver.Slide("auslegerMotorSlider", 0.75f);
		UnityPlayer.Run(1);
		Assert.InRange(hub.getCurrentAngle(), 8, 13);
		Assert.Equal(0, ride.dreherMotorController.getTargetSpeed());
		UnityPlayer.Run(4);
		Assert.True(ride.hubIsUp());
		Assert.Equal(50, ride.dreherMotorController.getSpeed());
		Assert.Equal(-50, ride.gondelMotorControllers[1].getSpeed());
		Assert.Equal(25, ride.auslegerMotorControllers[1].getSpeed());
		float angle = dreher.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(50, Mathf.DeltaAngle(angle, dreher.localEulerAngles.y), 0);

		// Parked through the panel: every motor stops at its park angle.
		Driver.Click("panelGuiButton");
		Driver.Click("VortexPanelGUI/parkButton");
		UnityPlayer.Run(30);
		Assert.Equal(0, ride.dreherMotorController.getSpeed());
		Assert.True(ride.dreherMotorController.isParked() && ride.gondelMotorControllers[0].isParked() && ride.auslegerMotorControllers[0].isParked());
		angle = dreher.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(angle, dreher.localEulerAngles.y);
		Driver.Click("VortexPanelGUI/closeButton");
		Driver.Click("mainHubToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isParked());
		Assert.Equal(0, hub.getCurrentAngle(), 2);

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}

	[Fact]
	public void AHubTiltingToANegativeAngleComesToRestThere() {
		Load("Vortex");
		VortexRideController ride = Get<VortexRideController>();
		ride.hubController.rotationUp = -30;
		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Driver.Click("mainHubToggle");
		UnityPlayer.Run(5);
		Assert.True(ride.hubIsUp());
		Assert.Equal(330, ride.hubController.transform.localEulerAngles.x, 0);
	}
}

// Job: operate the helix with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class HelixTests : SceneTest {
	[Fact]
	public void HubMotorsParkAndRefusedOpening() {
		Load("Helix");
		HelixRideController ride = Get<HelixRideController>();
		Transform hub = ride.hubController.transform, dreher = ride.dreherMotorController.transform;
		Driver.Click("HelixCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());

		Driver.Slide("dreherMotorSlider", 1);
		Driver.Slide("gondelMotorSlider", 0.25f);
		Driver.Slide("hubMotorSlider", 1);
		UnityPlayer.Run(3);
		// The hub tilts up to between 44 and 45 degrees.
		Assert.InRange(hub.localEulerAngles.z, 44, 45);
		Assert.True(ride.hubController.isUp());
		// Gondola slider 0.25 gives -25, like the centred sliders of the circus.
		Assert.Equal(-25, ride.gondelMotorControllers[3].getSpeed());
		float angle = dreher.localEulerAngles.y;
		UnityPlayer.Run(1);
		// The dreher turns 50 degrees in one second at full.
		Assert.Equal(50, Mathf.DeltaAngle(angle, dreher.localEulerAngles.y), 0);

		Driver.Click("HelixCompactGUI/restraintToggle");
		Assert.Equal("Please park ride first.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(ride.restraintController.isClosed());

		Driver.Click("panelGuiButton");
		Driver.Click("HelixPanelGUI/parkButton");
		UnityPlayer.Run(40);
		Assert.True(ride.isParked());
		// Parking also brings the hub down.
		Assert.True(ride.hubController.isDown());
		Driver.Click("HelixPanelGUI/closeButton");
		// The gondolas' running lights paused from the compact bar show in the panel's toggle.
		Driver.Slide("lauflichtSlider", 0.5f);
		Driver.Click("panelGuiButton");
		// Slider 0.5 switches off running-light group 1, and the panel's toggle follows.
		Assert.False(ride.isLaufLichterGroupOn(1));
		Assert.False(Driver.Find("gondolaLLToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);
		Driver.Click("HelixPanelGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

// Job: operate the hully gully with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class HullyGullyTests : SceneTest {
	[Fact]
	public void HubMotorsParkAndRefusedOpening() {
		Load("HullyGully");
		HullyGullyRideController ride = Get<HullyGullyRideController>();
		Transform hub = ride.hubController.transform, gondel = ride.gondelMotorController.transform;
		Driver.Click("HullyGullyCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());

		Driver.Slide("dreherMotorSlider", 0.75f);
		Driver.Slide("gondelMotorSlider", 1);
		Driver.Slide("hubMotorSlider", 1);
		UnityPlayer.Run(3);
		// The hub tilts up to between 29 and 30 degrees.
		Assert.InRange(hub.localEulerAngles.z, 29, 30);
		// Dreher slider 0.75 gives 25, that is (0.75 - 0.5) × 100.
		Assert.Equal(25, ride.dreherMotorController.getSpeed());
		float angle = gondel.localEulerAngles.y;
		UnityPlayer.Run(1);
		// Only a range is checked for the gondola, between 20 and 60 degrees in one second.
		Assert.InRange(Mathf.DeltaAngle(angle, gondel.localEulerAngles.y), 20, 60);

		Driver.Click("HullyGullyCompactGUI/restraintToggle");
		Assert.Equal("Please park ride first.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(ride.restraintController.isClosed());

		Driver.Click("panelGuiButton");
		Driver.Click("HullyGullyPanelGUI/parkButton");
		UnityPlayer.Run(40);
		Assert.True(ride.isParked());
		// Parking brings the hub back down.
		Assert.True(ride.hubController.isDown());
		Driver.Click("HullyGullyPanelGUI/closeButton");
		Driver.Click("HullyGullyCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

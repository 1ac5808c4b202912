// Job: operate the techno ride with its compact bar and panel; speeds stay capped until the main lift is up.
using UnityEngine;
using Xunit;

public class TechnoTests : SceneTest {
	static bool On(string name) => Driver.Find(name).GetComponent<tk2dUIToggleButtonX>().IsOn;

	[Fact]
	public void MainLiftLiftsTheCapAndParksDown() {
		Load("Techno");
		TechnoRideController ride = Get<TechnoRideController>();
		Transform hub = Driver.Find("Hub").transform;
		Transform dreher = ride.dreherMotorController.transform;
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();

		// The main lift is refused while the restraints are open.
		Driver.Click("mainHubToggle");
		Assert.Equal("Please close restraints first, before using the main lift.", hint.text);
		Assert.False(On("mainHubToggle"));
		UnityPlayer.Run(1);
		Assert.Equal(0, hub.position.y);

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintsAreClosingOrClosed() && On("restraintToggle"));

		// Down, the turner and gondolas run at 5 % at most and the gondola lifts stay down.
		Driver.Slide("dreherMotorSlider", 1);
		Driver.Slide("gondelnMotorSlider", 1);
		Driver.Slide("gondelHubMotorSlider", 1);
		UnityPlayer.Run(1);
		Assert.Equal(2.5f, ride.dreherMotorController.getSpeed(), 1);
		Assert.Equal(-2.5f, ride.gondelMotorControllers[0].getSpeed(), 1);
		Assert.Equal(0, ride.getGondelHubAngleFactor());

		Driver.Click("mainHubToggle");
		Assert.True(On("mainHubToggle"));
		UnityPlayer.Run(1);
		Assert.InRange(hub.position.y, 0.5f, 1.5f);
		Assert.Equal(2.5f, ride.dreherMotorController.getSpeed(), 1);
		UnityPlayer.Run(5);
		Assert.InRange(hub.position.y, 2, 2.1f);
		Assert.Equal(50, ride.dreherMotorController.getSpeed());
		Assert.Equal(-50, ride.gondelMotorControllers[0].getSpeed());
		Assert.Equal(1, ride.getGondelHubAngleFactor());
		float angle = dreher.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(50, Mathf.DeltaAngle(angle, dreher.localEulerAngles.y), 0);
		Assert.InRange(ride.gondelHubControllers[0].getCurrentValueAsFactor(), 0.5f, 1);

		// Through the panel: everything to zero, the gondola lifts come back down.
		Driver.Click("panelGuiButton");
		Driver.Slide("TechnoPanelGUI/dreherMotorSlider", 0);
		Driver.Slide("TechnoPanelGUI/gondelnMotorSlider", 0);
		Driver.Slide("TechnoPanelGUI/gondelHubMotorSlider", 0);
		UnityPlayer.Run(4);
		Assert.True(ride.gondelHubsAreParked());
		Assert.Equal(0, ride.dreherMotorController.getSpeed());
		angle = dreher.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(angle, dreher.localEulerAngles.y);
		Driver.Click("TechnoPanelGUI/closeButton");

		Assert.True(On("mainHubToggle"));
		Driver.Click("mainHubToggle");
		Assert.False(On("mainHubToggle"));
		UnityPlayer.Run(3);
		Assert.Equal(0, hub.position.y, 1);
		Assert.True(ride.isParked());

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
		Assert.False(On("restraintToggle"));
	}
}

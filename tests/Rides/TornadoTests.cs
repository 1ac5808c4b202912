// Job: operate the tornado with its compact bar and panel; the crosses follow the turner's direction.
using UnityEngine;
using Xunit;

public class TornadoTests : SceneTest {
	static bool On(string name) => Driver.Find(name).GetComponent<tk2dUIToggleButtonX>().IsOn;

	[Fact]
	public void CrossesFollowTheTurnerAndPark() {
		Load("Tornado");
		TornadoRideController ride = Get<TornadoRideController>();
		RotationMotorController cross = ride.kreuzMotorControllers[3];
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed() && On("restraintToggle"));

		// Turner backwards: the crosses turn backwards too.
		Driver.Slide("dreherMotorSlider", 0.2f);
		Driver.Slide("kreuzeMotorSlider", 0.8f);
		UnityPlayer.Run(3);
		Assert.Equal(-30, ride.dreherMotorController.getSpeed());
		Assert.Equal(-40, cross.getSpeed());
		float angle = cross.transform.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(-40, Mathf.DeltaAngle(angle, cross.transform.localEulerAngles.y), 0);
		// The bars show the magnitudes, and the panel and then the bar take the crosses' speed over as one.
		Assert.Equal(0.8f, Driver.Find("engine2status").GetComponent<AdjustableUIProgressBar>().Value, 2);
		Driver.Click("panelGuiButton");
		UnityPlayer.Run(1);
		Assert.Equal(-40, cross.getSpeed());
		Driver.Click("TornadoPanelGUI/closeButton");
		UnityPlayer.Run(3);
		Assert.Equal(-40, cross.getSpeed());

		// Turner forwards: the crosses turn round with it.
		Driver.Slide("dreherMotorSlider", 0.8f);
		UnityPlayer.Run(3);
		Assert.Equal(30, ride.dreherMotorController.getSpeed());
		Assert.Equal(40, cross.getSpeed());

		// Opening while running is refused.
		Driver.Click("restraintToggle");
		Assert.Equal("Please park ride first.", hint.text);
		Assert.True(ride.restraintController.isClosed() && On("restraintToggle"));
		Assert.Equal(30, ride.dreherMotorController.getSpeed());

		Driver.Click("panelGuiButton");
		Driver.Click("TornadoPanelGUI/parkButton");
		UnityPlayer.Run(2);
		Assert.True(ride.isParked());
		angle = cross.transform.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(angle, cross.transform.localEulerAngles.y);
		Driver.Click("TornadoPanelGUI/closeButton");

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

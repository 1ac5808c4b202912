// Job: operate the disco ride with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class DiscoTests : SceneTest {
	[Fact]
	public void SwingGondolaParkAndRefusedOpening() {
		Load("Disco");
		DiscoRideController ride = Get<DiscoRideController>();
		Transform arm = ride.hauptMotorController.transform, gondel = ride.gondelMotorController.transform;
		Driver.Click("DiscoCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());

		// The swing's amplitude grows to half of 90 degrees; the gondola turns at full speed.
		Driver.Slide("hauptMotorSlider", 0.5f);
		Driver.Slide("gondelMotorSlider", 1);
		UnityPlayer.Run(5);
		// Slider 0.5 makes the swing amplitude 45 degrees after five seconds of build-up.
		Assert.Equal(45, ride.hauptMotorController.currentAngle, 0);
		Assert.Equal(50, ride.gondelMotorController.getSpeed());
		float swing = Mathf.DeltaAngle(0, arm.localEulerAngles.x), turn = gondel.localEulerAngles.y;
		// The swing angle follows sin(time / 2) × 45, so it keeps changing while the amplitude
		// holds.
		Assert.Equal(Mathf.Sin(Time.time / 2) * 45, swing, 0);
		UnityPlayer.Run(1);
		Assert.NotEqual(swing, Mathf.DeltaAngle(0, arm.localEulerAngles.x), 0);
		Assert.Equal(50, Mathf.DeltaAngle(turn, gondel.localEulerAngles.y), 0);

		Driver.Click("DiscoCompactGUI/restraintToggle");
		Assert.Equal("Please park ride first.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(ride.restraintController.isClosed());

		Driver.Click("panelGuiButton");
		Driver.Click("DiscoPanelGUI/parkButton");
		UnityPlayer.Run(40);
		Assert.True(ride.isParked());
		// After parking the swing rests at 0 within a tenth of a degree.
		Assert.Equal(0, Mathf.DeltaAngle(0, arm.localEulerAngles.x), 1);
		Assert.Equal(0, ride.gondelMotorController.getSpeed());
		Driver.Click("DiscoPanelGUI/closeButton");
		Driver.Click("DiscoCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

// Job: operate the clock with its compact bar and panel: restraints, lowering plate, swing, park.
using UnityEngine;
using Xunit;

public class TheClockTests : SceneTest {
	static bool On(string name) => Driver.Find(name).GetComponent<tk2dUIToggleButtonX>().IsOn;

	[Fact]
	public void LowersSwingsParksAndRaises() {
		Load("TheClock");
		TheClockRideController ride = Get<TheClockRideController>();
		Transform arm = Driver.Find("Arm").transform, plate = Driver.Find("loweringPlate").transform;
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();

		// The plate is refused while the restraints are open.
		Driver.Click("loweringToggle");
		Assert.Equal("Please close restraints first, before using the lowering.", hint.text);
		Assert.False(On("loweringToggle"));
		UnityPlayer.Run(1);
		Assert.True(ride.isLoweringSafeUp());
		Assert.Equal(0, plate.localPosition.y);

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed() && On("restraintToggle"));
		Driver.Click("loweringToggle");
		Assert.True(On("loweringToggle"));
		UnityPlayer.Run(1.5f);
		Assert.InRange(plate.localPosition.y, -1.9f, -0.1f);
		UnityPlayer.Run(2);
		Assert.True(ride.isLoweringDown());
		Assert.Equal(-2, plate.localPosition.y, 3);

		// The arm swings ever wider towards half its range; the gondola turns.
		Driver.Slide("hauptMotorSlider", 0.5f);
		Driver.Slide("gondelMotorSlider", 1);
		UnityPlayer.Run(4);
		Assert.InRange(ride.hauptMotorController.currentAngle, 44.5f, 45.5f);
		Assert.Equal(50, ride.gondelMotorController.getSpeed());
		float swing = arm.localEulerAngles.z;
		UnityPlayer.Run(1);
		Assert.NotEqual(swing, arm.localEulerAngles.z);

		// Parked through the panel: the swing dies down and the gondola stops at its park angle.
		Driver.Click("panelGuiButton");
		Driver.Click("TheClockPanelGUI/parkButton");
		UnityPlayer.Run(30);
		Assert.True(ride.enginesParked());
		Assert.Equal(0, ride.gondelMotorController.getSpeed());
		Assert.InRange(Mathf.DeltaAngle(0, ride.gondelMotorController.transform.localEulerAngles.z), -0.7f, 0.07f);
		swing = arm.localEulerAngles.z;
		UnityPlayer.Run(1);
		Assert.Equal(swing, arm.localEulerAngles.z);
		Driver.Click("TheClockPanelGUI/closeButton");
		Driver.Click("loweringToggle");
		Assert.False(On("loweringToggle"));
		UnityPlayer.Run(3.5f);
		Assert.True(ride.isLoweringSafeUp());
		Assert.Equal(0, plate.localPosition.y, 3);

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

// Job: operate the booster with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class BoosterTests : SceneTest {
	[Fact]
	public void ArmAndCrossesRunAndStop() {
		Load("Booster");
		BoosterRideController ride = Get<BoosterRideController>();
		Transform dreher = ride.dreherMotorController.transform, cross = ride.crossMotorControllers[1].transform;
		Driver.Click("BoosterCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());
		// Full dreher gives speed 50 and half on the cross slider gives -25 on cross 1, so full
		// scale is 50 and this cross turns backwards.
		Driver.Slide("BoosterCompactGUI/dreherMotorSlider", 1);
		Driver.Slide("BoosterCompactGUI/kreuzeMotorSlider", 0.5f);
		UnityPlayer.Run(2);
		Assert.Equal(50, ride.dreherMotorController.getSpeed());
		Assert.Equal(-25, ride.crossMotorControllers[1].getSpeed());
		float arm = dreher.localEulerAngles.z, turn = cross.localEulerAngles.y;
		UnityPlayer.Run(1);
		// Over one second each angle moves by its speed, so speeds are degrees per second;
		// DeltaAngle absorbs the wrap past 360.
		Assert.Equal(50, Mathf.DeltaAngle(arm, dreher.localEulerAngles.z), 0);
		Assert.Equal(-25, Mathf.DeltaAngle(turn, cross.localEulerAngles.y), 0);

		Driver.Click("BoosterCompactGUI/restraintToggle");
		Assert.Equal("Please stop all engines first.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(ride.restraintController.isClosed());

		Driver.Click("panelGuiButton");
		// The panel's slider takes over the 0.5 set from the compact bar.
		Assert.Equal(0.5f, Driver.Find("BoosterPanelGUI/kreuzeMotorSlider").GetComponent<tk2dUIScrollbar>().Value);
		Driver.Slide("BoosterPanelGUI/dreherMotorSlider", 0);
		Driver.Slide("BoosterPanelGUI/kreuzeMotorSlider", 0);
		UnityPlayer.Run(2);
		Assert.True(ride.isParked());
		// A parked ride freezes its crosses' rotation.
		Assert.True(ride.crossMotorControllers[0].rigidbody.freezeRotation);
		Driver.Click("BoosterPanelGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState() && ride.restraintController.isOpened());
	}
}

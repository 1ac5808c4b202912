// Job: operate the circus ride with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class CircusTests : SceneTest {
	[Fact]
	public void ArmsParkAndRefusedOpening() {
		Load("Circus");
		CircusRideController ride = Get<CircusRideController>();
		Transform arm = ride.armMotorController.transform, gondelArm = ride.gondelArmMotorController.transform;
		Driver.Slide("armMotorSlider", 1);
		UnityPlayer.Run(1);
		// With the restraints open the arm motor ignores its slider.
		Assert.Equal(0, ride.armMotorController.getSpeed());

		Driver.Click("CircusCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());
		Driver.Slide("armMotorSlider", 1);
		Driver.Slide("gondelArmMotorSlider", 0.1f);
		Driver.Slide("gondelMotorSlider", 0.75f);
		UnityPlayer.Run(2);
		// The gondola sliders are centred: 0.1 gives -40 and 0.75 gives 25, matching (value - 0.5)
		// × 100, while the arm's 1 gives 50.
		Assert.Equal(50, ride.armMotorController.getSpeed(), 1);
		Assert.Equal(-40, ride.gondelArmMotorController.getSpeed(), 1);
		Assert.Equal(25, ride.gondelMotorController.getSpeed(), 1);
		float armAngle = arm.localEulerAngles.z, gondelArmAngle = gondelArm.localEulerAngles.z;
		UnityPlayer.Run(1);
		Assert.Equal(50, Mathf.DeltaAngle(armAngle, arm.localEulerAngles.z), 0);
		Assert.Equal(-40, Mathf.DeltaAngle(gondelArmAngle, gondelArm.localEulerAngles.z), 0);

		Driver.Click("CircusCompactGUI/restraintToggle");
		Assert.Equal("Please park ride first.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(ride.restraintController.isClosed());
		// The refused toggle stays on, matching the still closed restraints.
		Assert.True(Driver.Find("CircusCompactGUI/restraintToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);

		Driver.Click("panelGuiButton");
		Driver.Click("CircusPanelGUI/parkButton");
		// Parking can take up to 40 seconds; after it the arm is back at angle 0.
		UnityPlayer.Run(40);
		Assert.True(ride.isParked());
		Assert.Equal(0, ride.armMotorController.getSpeed());
		Assert.Equal(0, Mathf.DeltaAngle(0, arm.localEulerAngles.z), 0);
		Driver.Click("CircusPanelGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

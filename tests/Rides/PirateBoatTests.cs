// Job: operate the pirate boat with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class PirateBoatTests : SceneTest {
	[Fact]
	public void SwingParkAndRefusedOpening() {
		Load("PirateBoat");
		PirateBoatController ride = Get<PirateBoatController>();
		// The boat hangs on the main motor's transform, so that transform's x rotation is the
		// swing angle.
		Transform boat = ride.hauptMotorController.transform;
		Driver.Click("PirateBoatCompactGUI/restraintToggle");
		Assert.True(ride.restraintController.isClosed());
		Driver.Slide("PirateBoatCompactGUI/hauptMotorSlider", 1);
		UnityPlayer.Run(6);
		// Six seconds let the speed factor ramp up to 1 before the swing is measured.
		Assert.Equal(1, ride.getHauptMotorSpeedFactor(), 2);
		float min = 0, max = 0;
		// Samples once a second for 13 seconds. DeltaAngle folds each angle into the range -180 to
		// 180, so the swing's extremes on both sides can be compared with roughly ±90.
		for (int i = 0; i < 13; i++) {
			UnityPlayer.Run(1);
			float a = Mathf.DeltaAngle(0, boat.localEulerAngles.x);
			min = Mathf.Min(min, a);
			max = Mathf.Max(max, a);
		}
		Assert.InRange(min, -90, -85);
		Assert.InRange(max, 85, 90);

		Driver.Click("PirateBoatCompactGUI/restraintToggle");
		Assert.Equal("Please park ride first.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(ride.restraintController.isClosed());

		Driver.Click("panelGuiButton");
		Driver.Click("PirateBoatPanelGUI/parkButton");
		// Thirteen seconds let the swing die out entirely, so the boat rests at exactly the
		// identity rotation.
		UnityPlayer.Run(13);
		Assert.True(ride.isParked());
		Assert.Equal(Quaternion.identity, boat.localRotation);
		Driver.Click("PirateBoatPanelGUI/restraintToggle");
		Assert.True(ride.isInInitialState());
	}
}

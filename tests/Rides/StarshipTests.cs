// Job: operating the starship with its compact bar and panel: lower the plate, run the arm and cross.
using UnityEngine;
using Xunit;

public class StarshipTests : SceneTest {
	[Fact]
	public void LowersThePlateRunsArmAndCrossAndParks() {
		Load("Starship");
		StarshipRideController ride = Get<StarshipRideController>();
		// The lowering plate and the cross are captured so their positions and angles can be read
		// directly.
		Transform plate = ride.loweringController.objectToLower.transform, cross = ride.kreuzMotorController.transform;
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();

		// Lowering is refused while the restraints are open.
		Driver.Click("loweringToggle");
		Assert.Equal("Please close restraints first, before using the lowering.", hint.text);
		Assert.False(Driver.Find("loweringToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);
		UnityPlayer.Run(1);
		// One second after the refused click, the plate is still at its raised height of -1.
		Assert.Equal(-1, plate.localPosition.y);

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());
		// Raised again halfway down, the plate comes back up and only the raise counts.
		Driver.Click("loweringToggle");
		// Clicked again after one second, the lowering reverses. After 3.5 seconds the plate is
		// safe up at -1 and not reported as down.
		UnityPlayer.Run(1);
		Driver.Click("loweringToggle");
		UnityPlayer.Run(3.5f);
		Assert.True(ride.isLoweringSafeUp() && !ride.isLoweringDown());
		Assert.Equal(-1, plate.localPosition.y, 3);
		// An uninterrupted lowering takes the plate from -1 to -3 within 3.5 seconds.
		Driver.Click("loweringToggle");
		UnityPlayer.Run(3.5f);
		Assert.True(ride.isLoweringDown());
		Assert.Equal(-3, plate.localPosition.y, 3);

		Driver.Slide("hauptMotorSlider", 1);
		// The gondola slider at 0 gives the cross -50, against 50 for the main slider at 1, so the
		// gondola slider spans -50 to 50.
		Driver.Slide("gondelMotorSlider", 0);
		UnityPlayer.Run(2);
		Assert.Equal(50, ride.hauptMotorController.getSpeed());
		Assert.Equal(-50, ride.kreuzMotorController.getSpeed());
		float angle = cross.localEulerAngles.y;
		UnityPlayer.Run(0.5f);
		Assert.NotEqual(angle, cross.localEulerAngles.y);

		Driver.Click("parkButton");
		// Forty seconds let both engines park down to speed 0.
		UnityPlayer.Run(40);
		Assert.True(ride.enginesParked());
		Assert.Equal(0, ride.hauptMotorController.getSpeed());
		Assert.Equal(0, ride.kreuzMotorController.getSpeed());

		Driver.Click("panelGuiButton");
		// The plate is raised back to -1 before the restraints are opened, and only after that is
		// the initial state checked.
		Driver.Click("StarshipPanelGUI/loweringToggle");
		UnityPlayer.Run(3.5f);
		Assert.True(ride.isLoweringSafeUp());
		Assert.Equal(-1, plate.localPosition.y, 3);
		Driver.Click("StarshipPanelGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

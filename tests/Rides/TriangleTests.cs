// Job: operate the triangle with its compact bar and panel: motors, angle lift, park.
using UnityEngine;
using Xunit;

public class TriangleTests : SceneTest {
	/// <summary>
	/// True when the named object's toggle button is on.
	/// </summary>
	static bool On(string name) => Driver.Find(name).GetComponent<tk2dUIToggleButtonX>().IsOn;

	[Fact]
	public void LiftsTheArmRunsAndParks() {
		Load("Triangle");
		TriangleRideController ride = Get<TriangleRideController>();
		// The lift's z angle and the cross's y angle are read directly from their transforms.
		Transform lift = ride.liftController.transform, cross = ride.kreuzMotorController.transform;
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed() && On("restraintToggle"));

		// The arm lifts at 10 degrees a second up to half of 45.
		Driver.Slide("liftMotorSlider", 0.5f);
		Driver.Slide("dreherMotorSlider", 1);
		// The cross slider at 0 gives -50, so the cross turns backwards while the turner runs at
		// 50.
		Driver.Slide("kreuzMotorSlider", 0);
		UnityPlayer.Run(1);
		// At 10 degrees a second, one second gives about 10, inside 8 to 12. Two more seconds
		// reach the 22.5 target, and the lift holds there.
		Assert.InRange(lift.localEulerAngles.z, 8, 12);
		UnityPlayer.Run(2);
		Assert.Equal(22.5f, lift.localEulerAngles.z, 0);
		Assert.Equal(50, ride.dreherMotorController.getSpeed());
		Assert.Equal(-50, ride.kreuzMotorController.getSpeed());
		float angle = cross.localEulerAngles.y;
		UnityPlayer.Run(1);
		// One second at -50 turns the cross 50 degrees backwards, matching its speed in degrees
		// per second.
		Assert.Equal(-50, Mathf.DeltaAngle(angle, cross.localEulerAngles.y), 0);

		// Opening while running is refused.
		Driver.Click("restraintToggle");
		Assert.Equal("Please park ride first.", hint.text);
		Assert.True(ride.restraintController.isClosed() && On("restraintToggle"));

		// Parked through the panel: the arm comes down and the motors stop.
		Driver.Click("panelGuiButton");
		Driver.Click("TrianglePanelGUI/parkButton");
		UnityPlayer.Run(3);
		Assert.True(ride.isParked());
		// Within three seconds the park brings the lift back to between 0 and 0.5. At 10 degrees a
		// second, the 22.5 descent needs 2.25 of them.
		Assert.InRange(lift.localEulerAngles.z, 0, 0.5f);
		angle = cross.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(angle, cross.localEulerAngles.y);
		Driver.Click("TrianglePanelGUI/closeButton");

		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}

	[Fact]
	public void ALiftTurningToNegativeAnglesReachesItsTargetAndParks() {
		Load("Triangle");
		TriangleRideController ride = Get<TriangleRideController>();
		// The flag is set before any input, so the same half slider aims the lift at -22.5 instead
		// of 22.5.
		ride.liftController.negativ = true;
		Driver.Click("restraintToggle");
		UnityPlayer.Run(4);
		Driver.Slide("liftMotorSlider", 0.5f);
		UnityPlayer.Run(3);
		// DeltaAngle turns the 337.5 that localEulerAngles reports into -22.5.
		Assert.Equal(-22.5f, Mathf.DeltaAngle(0, ride.liftController.transform.localEulerAngles.z), 0);
		// Here the compact bar's park button is used, without opening the panel.
		Driver.Click("parkButton");
		UnityPlayer.Run(4);
		Assert.True(ride.isParked());
	}
}

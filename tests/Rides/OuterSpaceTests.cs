// Job: operating the outer space ride with its compact bar and panel: lift the gondola and drop it.
using UnityEngine;
using Xunit;

public class OuterSpaceTests : SceneTest {
	[Fact]
	public void LiftsWhileHeldDropsAndOpensWhenDown() {
		Load("OuterSpace");
		OuterSpaceRideController ride = Get<OuterSpaceRideController>();
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();
		UnityPlayer.Run(1.5f);

		// The lift is refused while the restraints are open.
		Driver.Press("liftButton");
		UnityPlayer.Run(1);
		Driver.Release("liftButton");
		Assert.Equal("Close restraints before using the lift.", hint.text);
		// The height value runs from 0 on the ground to 1 at the top, as the ranges checked below
		// bound it.
		Assert.Equal(0, ride.getHeightValue());
		Assert.True(ride.restraintController.isOpened());

		Driver.Click("restraintToggle");
		UnityPlayer.Run(1.5f);
		Assert.True(ride.restraintController.isClosed());

		Driver.Slide("speedSlider", 1);
		Driver.Press("liftButton");
		UnityPlayer.Run(2);
		// After two seconds the gondola is part way up, between 0.2 and 0.95. It is still rising,
		// since three seconds later it has gained at least 0.01 more.
		float high = ride.getHeightValue();
		Assert.InRange(high, 0.2f, 0.95f);
		Assert.True(ride.verticalGondelShot.lift);
		UnityPlayer.Run(3);
		Assert.InRange(ride.getHeightValue(), high + 0.01f, 1);

		high = ride.getHeightValue();
		// Letting go drops the gondola. Half a second later it is below the held maximum, and five
		// seconds after that it is parked at world y 0.
		Driver.Release("liftButton");
		UnityPlayer.Run(0.5f);
		Assert.InRange(ride.getHeightValue(), 0.01f, high - 0.01f);
		UnityPlayer.Run(5);
		Assert.True(ride.isParked());
		Assert.Equal(0, ride.verticalGondelShot.transform.position.y);

		Driver.Click("panelGuiButton");
		// After parking, the restraints are opened through the panel's toggle rather than the
		// compact bar's.
		Driver.Click("OuterSpacePanelGUI/restraintToggle");
		UnityPlayer.Run(1.5f);
		Assert.True(ride.isInInitialState());
	}

	[Fact]
	public void AGondolaStartingAboveTheGroundRisesItsFullHeight() {
		// The level is loaded without the Load helper, and one frame is stepped so the controller
		// exists before the ride is moved.
		Application.LoadLevel("OuterSpace");
		UnityPlayer.Step();
		OuterSpaceRideController ride = Get<OuterSpaceRideController>();
		// The ride is lifted 5 units off the ground. At full lift the gondola ends at world y 35
		// while the height value still reads 1, so the value is relative to the ride.
		ride.transform.position = new Vector3(0, 5, 0);
		UnityPlayer.Run(1.5f);
		Driver.Click("restraintToggle");
		UnityPlayer.Run(1.5f);
		Driver.Slide("speedSlider", 1);
		Driver.Press("liftButton");
		UnityPlayer.Run(15);
		Assert.Equal(35, ride.verticalGondelShot.transform.position.y, 1);
		Assert.Equal(1, ride.getHeightValue(), 2);
	}
}

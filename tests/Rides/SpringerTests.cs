// Job: operating the springer with its compact bar and panel; the hub rises while its button is held.
using UnityEngine;
using Xunit;

public class SpringerTests : SceneTest {
	[Fact]
	public void TurnsRaisesTheHubWhileHeldAndParks() {
		Load("Springer");
		SpringerRideController ride = Get<SpringerRideController>();
		Transform dreher = Driver.Find("dreher").transform;
		tk2dTextMesh hint = Get<HintGUI>().GetComponent<tk2dTextMesh>();
		UnityPlayer.Run(1.5f);

		Driver.Click("restraintToggle");
		UnityPlayer.Run(1.5f);
		Assert.True(ride.restraintController.isClosed());

		Driver.Slide("dreherMotorSlider", 1);
		UnityPlayer.Run(2);
		// Full slider gives the turner a speed of 50.
		Assert.Equal(50, ride.dreherMotorController.getSpeed());
		// Half a second after this snapshot the angle must differ, showing the turner actually
		// turns.
		float angle = dreher.localEulerAngles.y;
		UnityPlayer.Run(0.5f);
		Assert.NotEqual(angle, dreher.localEulerAngles.y);

		Driver.Press("hubButton");
		UnityPlayer.Run(1);
		// Held for one second, the hub rises to about 29 to 30 degrees. One second after release
		// it is parked again.
		Assert.InRange(ride.hubController.getCurrentAngle(), 29, 30);
		Driver.Release("hubButton");
		UnityPlayer.Run(1);
		Assert.True(ride.hubIsParked());

		// Opening the restraints while running is refused.
		Driver.Click("restraintToggle");
		Assert.Equal("Please park ride first.", hint.text);
		Assert.True(ride.restraintController.isClosed());
		Assert.Equal(50, ride.dreherMotorController.getSpeed());

		// Forty seconds give the park process time to finish. Both the ride and the turner then
		// report parked.
		Driver.Click("parkButton");
		UnityPlayer.Run(40);
		Assert.True(ride.isParked());
		Assert.True(ride.dreherMotorController.isParked());

		Driver.Click("panelGuiButton");
		// The final opening goes through the panel's restraint toggle, and 1.5 seconds let it
		// finish.
		Driver.Click("SpringerPanelGUI/restraintToggle");
		UnityPlayer.Run(1.5f);
		Assert.True(ride.isInInitialState());
	}
}

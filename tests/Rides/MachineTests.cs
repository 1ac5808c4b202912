// Job: operate the machine with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class MachineTests : SceneTest {
	[Fact]
	public void MainHubMotorsParkAndRefusedLift() {
		Load("Machine");
		MachineRideController ride = Get<MachineRideController>();
		Transform hub = ride.mainHubController.transform, traverse = ride.traverseMotorController.transform;
		// The main lift is refused while the restraints are open: a hint shows, the toggle snaps
		// back and the hub does not rise.
		Driver.Click("MachineCompactGUI/mainHubToggle");
		Assert.Equal("Please close restraints first, before using the main lift.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.False(Driver.Find("MachineCompactGUI/mainHubToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);
		Assert.False(ride.isMainHubGoingUp());

		Driver.Click("MachineCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		// Both restraint sets, upper and lower, must be closed.
		Assert.True(ride.restraintController.isClosed() && ride.restraintControllerUnten.isClosed());
		// While the hub is down the turner and gondola run at a fifth and the traverse stands.
		Driver.Slide("dreherMotorSlider", 1);
		Driver.Slide("gondelMotorSlider", 0.25f);
		Driver.Slide("traverseMotorSlider", 1);
		UnityPlayer.Run(1);
		// A fifth of full speed: 50 / 5 = 10 for the dreher and -25 / 5 = -5 for the gondola at
		// 0.25.
		Assert.Equal(10, ride.dreherMotorController.getSpeed());
		Assert.Equal(-5, ride.gondelMotorController.getSpeed());
		Assert.Equal(0, ride.traverseMotorController.getSpeed());
		// The panel and the bar take the sliders over as set, not as capped.
		Driver.Click("panelGuiButton");
		Driver.Click("MachinePanelGUI/closeButton");
		UnityPlayer.Run(1);
		// After the panel is opened and closed, the speeds are still the capped 10 and -5.
		Assert.Equal(10, ride.dreherMotorController.getSpeed());
		Assert.Equal(-5, ride.gondelMotorController.getSpeed());
		Driver.Slide("traverseMotorSlider", 1);

		Driver.Click("MachineCompactGUI/mainHubToggle");
		UnityPlayer.Run(4);
		// Up, the hub stands at y 3 and the dreher reaches its full 50.
		Assert.True(ride.mainHubController.isUp);
		Assert.Equal(3, hub.position.y, 1);
		Assert.Equal(50, ride.dreherMotorController.getSpeed());
		float angle = traverse.localEulerAngles.z;
		UnityPlayer.Run(1);
		Assert.Equal(50, Mathf.DeltaAngle(angle, traverse.localEulerAngles.z), 0);

		Driver.Click("panelGuiButton");
		Driver.Click("MachinePanelGUI/parkButton");
		UnityPlayer.Run(40);
		// Parking stops the traverse and the dreher, but the hub stays up with its toggle on.
		Assert.True(ride.traverseMotorController.isParked());
		Assert.Equal(0, ride.dreherMotorController.getSpeed());
		Driver.Click("MachinePanelGUI/closeButton");
		Assert.True(Driver.Find("MachineCompactGUI/mainHubToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);
		// Lowering the hub completes parking, with the hub back at y 0.
		Driver.Click("MachineCompactGUI/mainHubToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isParked());
		Assert.Equal(0, hub.position.y, 1);
		Driver.Click("MachineCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState());
	}
}

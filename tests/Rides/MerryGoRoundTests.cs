// Job: operate the merry-go-round with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class MerryGoRoundTests : SceneTest {
	[Fact]
	public void RestraintsMotorParkAndRefusedOpening() {
		Load("MerryGoRound");
		MerryGoRoundRideController ride = Get<MerryGoRoundRideController>();
		Transform dreher = ride.dreherMotorController.transform;
		// While the restraints are open the motor ignores the slider and stays at 0.
		Driver.Slide("MerryGoRoundCompactGUI/dreherMotorSlider", 1);
		UnityPlayer.Run(1);
		Assert.Equal(0, ride.dreherMotorController.getSpeed());

		Driver.Click("MerryGoRoundCompactGUI/restraintToggle");
		// The restraints close at once, without running the player.
		Assert.True(ride.restraintController.isClosed());
		Driver.Slide("MerryGoRoundCompactGUI/dreherMotorSlider", 1);
		UnityPlayer.Run(2);
		Assert.Equal(50, ride.dreherMotorController.getSpeed());
		// The pole stange0 is sampled to show it moves up and down while the ride turns.
		float angle = dreher.localEulerAngles.y, pole = Driver.Find("stange0").transform.localPosition.y;
		UnityPlayer.Run(1);
		Assert.Equal(50, Mathf.DeltaAngle(angle, dreher.localEulerAngles.y), 0);
		Assert.NotEqual(pole, Driver.Find("stange0").transform.localPosition.y);

		Driver.Click("MerryGoRoundCompactGUI/restraintToggle");
		Assert.True(ride.restraintController.isClosed());
		Assert.Equal("Please park ride first.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(Driver.Find("MerryGoRoundCompactGUI/restraintToggle").GetComponent<tk2dUIToggleButtonX>().IsOn);

		Driver.Click("panelGuiButton");
		// The panel shows the slider at 1, as set from the bar.
		Assert.Equal(1, Driver.Find("MerryGoRoundPanelGUI/dreherMotorSlider").GetComponent<tk2dUIScrollbar>().Value, 2);
		Driver.Click("MerryGoRoundPanelGUI/parkButton");
		// Parking takes at most two seconds here; afterwards the angle stays the same for a
		// second.
		UnityPlayer.Run(2);
		Assert.True(ride.isParked());
		angle = dreher.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(angle, dreher.localEulerAngles.y);
		Driver.Click("MerryGoRoundPanelGUI/restraintToggle");
		// Opening the restraints right after parking returns the ride to its initial state without
		// running the player.
		Assert.True(ride.isInInitialState());
	}
}

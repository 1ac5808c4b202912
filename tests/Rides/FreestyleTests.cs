// Job: operate the freestyle with its compact bar and its panel.
using UnityEngine;
using Xunit;

public class FreestyleTests : SceneTest {
	/// <summary>
	/// Reads the brake toggle of either bar; on means braked.
	/// </summary>
	static bool Braked(string gui) => Driver.Find(gui + "/gondelBrakeToggle").GetComponent<tk2dUIToggleButtonX>().IsOn;

	[Fact]
	public void BrakeMotorsAndStop() {
		Load("Freestyle");
		FreestyleRideController ride = Get<FreestyleRideController>();
		Transform dreher = ride.dreherMotorController.transform, cross = ride.crossMotorControllers[0].transform, gondel = ride.gondelHinges[0].transform;
		// The ride starts braked, as the panel shows.
		Driver.Click("panelGuiButton");
		Assert.True(Braked("FreestylePanelGUI"));
		Driver.Click("FreestylePanelGUI/closeButton");
		Driver.Click("FreestyleCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.restraintController.isClosed());
		// Releasing the brake from the compact bar clears the ride's brake flag.
		Driver.Click("FreestyleCompactGUI/gondelBrakeToggle");
		Assert.False(ride.isGondelBrakeActivated);
		Driver.Slide("FreestyleCompactGUI/dreherMotorSlider", 1);
		Driver.Slide("FreestyleCompactGUI/kreuzeMotorSlider", 0.6f);
		UnityPlayer.Run(2);
		// Full on the dreher slider turns it at -50, the opposite way to the other rides' turners.
		Assert.Equal(-50, ride.dreherMotorController.getSpeed());
		// Cross slider 0.6 gives 30 on cross 1, that is 0.6 × 50.
		Assert.Equal(30, ride.crossMotorControllers[1].getSpeed());
		// The gondola heading is taken in world rotation, while the motors use local angles.
		float turn = dreher.localEulerAngles.y, crossTurn = cross.localEulerAngles.y, heading = gondel.rotation.eulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(-50, Mathf.DeltaAngle(turn, dreher.localEulerAngles.y), 0);
		Assert.Equal(30, Mathf.DeltaAngle(crossTurn, cross.localEulerAngles.y), 0);
		// Released, the gondolas keep their heading while the crosses turn under them.
		Assert.Equal(0, Mathf.DeltaAngle(heading, gondel.rotation.eulerAngles.y), 0);

		Driver.Click("FreestyleCompactGUI/restraintToggle");
		Assert.Equal("Please stop all engines first and activate brake.", Driver.Find("HintGUI").GetComponent<tk2dTextMesh>().text);
		Assert.True(ride.restraintController.isClosed());

		Driver.Click("panelGuiButton");
		// The panel shows the slider at 1 and the brake off, as set from the bar.
		Assert.Equal(1, Driver.Find("FreestylePanelGUI/dreherMotorSlider").GetComponent<tk2dUIScrollbar>().Value);
		Assert.False(Braked("FreestylePanelGUI"));
		// Braked, they are taken round with their cross.
		Driver.Click("FreestylePanelGUI/gondelBrakeToggle");
		UnityPlayer.Run(2);
		// Braked, the gondola's local angle stays fixed over a second, so it turns only with its
		// cross.
		float onCross = gondel.localEulerAngles.y;
		UnityPlayer.Run(1);
		Assert.Equal(0, Mathf.DeltaAngle(onCross, gondel.localEulerAngles.y), 0);
		Driver.Slide("FreestylePanelGUI/dreherMotorSlider", 0);
		Driver.Slide("FreestylePanelGUI/kreuzeMotorSlider", 0);
		UnityPlayer.Run(2);
		Assert.True(ride.isParked() && ride.isGondelBrakeActivated);
		Driver.Click("FreestylePanelGUI/closeButton");
		// The compact bar shows the brake set in the panel.
		Assert.True(Braked("FreestyleCompactGUI"));
		Driver.Click("FreestyleCompactGUI/restraintToggle");
		UnityPlayer.Run(4);
		Assert.True(ride.isInInitialState() && ride.restraintController.isOpened());
	}
}

// Job 30: a refused ride action shows a text hint that fades out and pulses the control to use.
using UnityEngine;
using Xunit;

public class HintTests : SceneTest {
	[Fact]
	public void RefusedOpeningFadesThePleaseParkHintAndPulsesTheParkButton() {
		Load("MerryGoRound");
		// Opening the panel, closing the restraints and running the motor at full for a second
		// leaves the ride moving, so the next restraint press is refused.
		Driver.Click("panelGuiButton");
		Driver.Click("MerryGoRoundPanelGUI/restraintToggle");
		Driver.Slide("MerryGoRoundPanelGUI/dreherMotorSlider", 1);
		UnityPlayer.Run(1);
		Driver.Click("MerryGoRoundPanelGUI/restraintToggle");

		tk2dTextMesh text = Driver.Find("HintGUI").GetComponent<tk2dTextMesh>();
		Transform park = Driver.Find("MerryGoRoundPanelGUI/parkButton").transform;
		Assert.Equal("Please park ride first.", text.text);
		// Half a second in, the park button's pulse has grown its x scale to 1.2 while z stays 1.
		UnityPlayer.Run(0.5f);
		Assert.Equal(1.2f, park.localScale.x, 2);
		Assert.Equal(1, park.localScale.z);
		// Two seconds in, the pulse is over and the hint is half faded; two seconds later it is
		// gone.
		UnityPlayer.Run(1.5f);
		Assert.Equal(1, park.localScale.x, 2);
		Assert.Equal(0.5f, text.color.a, 1);
		UnityPlayer.Run(2);
		Assert.Equal(0, text.color.a, 2);
		Assert.True(Get<MerryGoRoundRideController>().restraintsAreClosingOrClosed());
	}
}

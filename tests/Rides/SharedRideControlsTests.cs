// Job 27: the controls every ride has, in the merry-go-round's scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class SharedRideControlsTests : SceneTest {
	/// <summary>
	/// True when the named object's toggle button is on.
	/// </summary>
	static bool On(string name) => Driver.Find(name).GetComponent<tk2dUIToggleButtonX>().IsOn;

	[Fact]
	public void CamerasLightsRunningLightsHornFogDayNightPanelAndBackKey() {
		Load("MerryGoRound");
		// The panel and the compact bar come from the same GUI, so each one's visibility can be
		// checked against the other's.
		BasicPanelRideGUI gui = Get<BasicCompactRideGUI>().panelRideGUI;
		GameObject panel = gui.gameObject, compact = gui.compactGUI.gameObject;
		Driver.Slide("MerryGoRoundCompactGUI/dreherMotorSlider", 0.8f);
		// A slider value of 0.8 is shown as the whole percentage next to the slider.
		Assert.Equal("80 %", Driver.Find("dreherMotorSliderValue").GetComponent<tk2dTextMesh>().text);
		CameraChange cams = Get<CameraChange>();
		Driver.Slide("cameraSlider", 1);
		// Slider at 1 selects the camera at index 2 and deactivates the one at index 0.
		Assert.True(cams.cameras[2].gameObject.activeSelf && !cams.cameras[0].gameObject.activeSelf);
		Light[] spots = Get<LightController>().spots;
		Driver.Slide("lightSlider", 0.5f);
		UnityPlayer.Run(2);
		// With the light slider at 0.5, after two seconds every spot is on, colored 70% of the way
		// from white to red.
		Assert.All(spots, s => Assert.True(s.enabled && s.color == Color.Lerp(Color.white, Color.red, 0.7f)));
		Driver.Click("MerryGoRoundCompactGUI/fogButton");
		Assert.True(GameObject.Find("fog").GetComponent<ParticleEmitter>().emit);

		// The panel's first opening shows the ride as it stands.
		Driver.Click("panelGuiButton");
		// The first opening shows the panel tab, not the settings tab, and hides the compact bar.
		Assert.True(panel.activeSelf && gui.panelTab.activeSelf && !gui.settingsTab.activeSelf && !compact.activeSelf);
		// The panel's buttons must mirror what was set on the compact bar: camera 2, light color 1
		// and fog on, with the strobe off.
		Assert.True(On("cameraButton2") && On("lightColorButton1") && !On("strobeLightButton") && On("MerryGoRoundPanelGUI/fogButton") && On("turnerLLToggle"));
		AudioSource horn = Get<MerryGoRoundRideController>().hornAudioSource;
		Driver.Press("MerryGoRoundPanelGUI/hornButton");
		Assert.True(horn.isPlaying);
		Driver.Release("MerryGoRoundPanelGUI/hornButton");
		// Releasing the button stops the horn and also leaves the panel's horn toggle off.
		Assert.False(horn.isPlaying || gui.hornButton.GetComponent<tk2dUIToggleButton>().IsOn);
		Driver.Click("MerryGoRoundPanelGUI/closeButton");
		Assert.True(!panel.activeSelf && compact.activeSelf);
		Driver.Click("settingsButton");
		Assert.True(panel.activeSelf && gui.settingsTab.activeSelf && !gui.panelTab.activeSelf);
		Driver.Click("MerryGoRoundPanelGUI/closeButton");
		// The back key, pressed after closing, reopens the panel on the settings tab, the last tab
		// shown.
		Driver.Back();
		Assert.True(panel.activeSelf && gui.settingsTab.activeSelf);
		Driver.Click("MerryGoRoundPanelGUI/closeButton");
		Driver.Slide("lightSlider", 0.25f);
		UnityPlayer.Run(0.3f);
		// At 0.25, exactly one spot is still lit after 0.3 seconds.
		Assert.Single(spots, s => s.enabled);
		Driver.Slide("lauflichtSlider", 1);
		Assert.True(Get<LauflichtController>().lauflichter.All(l => l.pause));
		Driver.Press("MerryGoRoundCompactGUI/hornButton");
		Assert.True(horn.isPlaying);
		Driver.Release("MerryGoRoundCompactGUI/hornButton");
		Assert.False(horn.isPlaying);
		Driver.Slide("MerryGoRoundCompactGUI/dayNightSlider", 1);
		UnityPlayer.Run(1);
		// With the day/night slider at 1, ambient light reaches full white after one second.
		Assert.Equal(new Color(1, 1, 1, 1), RenderSettings.ambientLight);

		Driver.Click("panelGuiButton");
		// The reopened panel reflects the compact bar's changes since the last opening: strobe on,
		// light color 1 and the turner toggle off.
		Assert.True(On("strobeLightButton") && !On("lightColorButton1") && !On("turnerLLToggle") && On("MerryGoRoundPanelGUI/fogButton"));
		Driver.Click("cameraButton0");
		Assert.True(cams.cameras[0].gameObject.activeSelf && !cams.cameras[2].gameObject.activeSelf && !On("cameraButton2"));
		Driver.Click("fadeButton1");
		Color before = spots[0].color;
		UnityPlayer.Run(0.5f);
		// A fade makes all spots share one color, and half a second later that color differs from
		// the one before the fade.
		Assert.True(spots.All(s => s.enabled && s.color == spots[0].color) && spots[0].color != before);
		Assert.True(On("fadeButton1") && !On("strobeLightButton"));

		// A drag on the screen turns the swipe camera, within its limits.
		Driver.Click("MerryGoRoundPanelGUI/closeButton");
		// A 200-pixel horizontal drag must turn camera 0 by between 1 and 45 degrees.
		Driver.Drag(500, 400, 700, 400);
		Assert.InRange(Mathf.DeltaAngle(0, cams.cameras[0].transform.localEulerAngles.y), 1, 45);
	}
}

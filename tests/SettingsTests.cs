// Job 28: the settings tab of a ride's panel, the settings kept in prefs, and the first-run quality check.
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : SceneTest {
	/// <summary>
	/// Searches UnityPlayer.Objects by name. The checks below use it on objects they expect to be
	/// inactive.
	/// </summary>
	static GameObject Any(string name) {
		return UnityPlayer.Objects.First(g => g.name == name);
	}

	/// <summary>
	/// Runs both straight after the changes and after a reload, so each setting has to be kept in
	/// prefs and applied again on load.
	/// </summary>
	static void AssertApplied() {
		Assert.Equal(0.3f, AudioListener.volume, 3);
		Assert.False(Any("rider0").activeSelf);
		Assert.All(Get<CameraChange>().cameras, c => Assert.False(c.GetComponent<MobileBloomC>().enabled));
		// Half resolution halves the 1024x768 screen.
		Assert.Equal(512, Screen.width);
		Assert.Equal(384, Screen.height);
		Assert.False(Any("enviorment").activeSelf);
	}

	[Fact]
	public void SettingsTabChangesKeepsAndReappliesEachSettingAndGoesHome() {
		Load("MerryGoRound");
		Driver.Back();
		Driver.Slide("volumeScrollbar", 0.3f);
		Driver.Click("showPassengersToggle");
		Driver.Click("bloomEffectToggle");
		Driver.Click("halfResolutionToggle");
		Driver.Click("enviormentToggle");
		AssertApplied();

		// The volume is put back to 1 first, so the reload has to restore 0.3 from the stored
		// setting.
		AudioListener.volume = 1;
		Load("MerryGoRound");
		AssertApplied();
		Driver.Back();
		// The stored setting also puts the toggle back on when the panel is rebuilt.
		Assert.True(Driver.Find("halfResolutionToggle").GetComponent<tk2dUIToggleControl>().IsOn);
		Driver.Click("homeButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void NothingStoredMeansFullVolumePassengersBloomFullResolutionAndEnvironment() {
		Load("MerryGoRound");
		Driver.Back();
		Assert.Equal(1, Driver.Find("volumeScrollbar").GetComponent<tk2dUIScrollbar>().Value);
		foreach (string on in new[] { "showPassengersToggle", "bloomEffectToggle", "enviormentToggle" }) {
			Assert.True(Driver.Find(on).GetComponent<tk2dUIToggleControl>().IsOn);
		}
		Assert.False(Driver.Find("halfResolutionToggle").GetComponent<tk2dUIToggleControl>().IsOn);
		Assert.Equal(1024, Screen.width);
		Assert.True(Driver.Find("enviorment").activeInHierarchy);
	}

	// Frames slower than 15 a second halve the resolution, slower than 25 turn bloom off; checked once.
	[Theory]
	[InlineData(1f / 14, true, true)]
	[InlineData(1f / 16, false, false)]
	[InlineData(1f / 24, false, false)]
	[InlineData(1f / 25, false, true)]
	public void FirstRunQualityCheckLowersSettingsBelowItsThresholdsOnce(float frameSeconds, bool half, bool bloom) {
		UnityPlayer.FrameTime = frameSeconds;
		Load("MerryGoRound");
		// Runs 7.5 seconds of fixed-length frames so the quality check can measure and finish.
		UnityPlayer.Run(7.5f);
		Assert.Equal(half, SettingsController.instance.isHalfResolution());
		Assert.Equal(bloom, Get<CameraChange>().cameras[0].GetComponent<MobileBloomC>().enabled);

		// The second load at 10 frames a second finds no QualityManager, so the check does not
		// lower the settings again.
		UnityPlayer.FrameTime = 1f / 10;
		Load("MerryGoRound");
		Assert.Null(Get<QualityManager>());
	}
}

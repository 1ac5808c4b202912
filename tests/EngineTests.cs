// Screen adaptation (job 32): ScreenManager watches the screen size and scales it from the size it started with.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own uniquely named
	/// temporary data directory before the player is reset.
	/// </summary>
	public EngineTests() {
		UnityPlayer.DataPath = Path.Combine(Path.GetTempPath(), "frs-test-" + Guid.NewGuid().ToString("N"));
		UnityPlayer.Reset();
	}

	[Fact]
	public void ScreenManagerRaisesResolutionChangedAndHalvesItsStartSize() {
		ScreenManager manager = ScreenManager.instance;
		UnityPlayer.Step();
		Resolution? seen = null;
		manager.ResolutionChanged += r => seen = r;
		// A step after subscribing, with no size change, must raise nothing.
		UnityPlayer.Step();
		Assert.Null(seen);

		Screen.SetResolution(800, 600, true);
		UnityPlayer.Step();
		Assert.Equal(800, seen.Value.width);
		Assert.Equal(600, seen.Value.height);

		// Halving gives 512 by 384, so the start size is 1024 by 768, not the 800 by 600 set just
		// above.
		manager.SetResolution(0.5f, 0.5f);
		UnityPlayer.Step();
		Assert.Equal(512, Screen.width);
		Assert.Equal(384, Screen.height);
		Assert.Equal(512, seen.Value.width);
		Assert.Equal(384, manager.getResolution().height);
	}
}

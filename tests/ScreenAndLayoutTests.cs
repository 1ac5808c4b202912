// Job 32: the screen watch reaching the GUI scale, the cameras and the scroll area; layouts; the scene's physics step.
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenAndLayoutTests : SceneTest {
	[Fact]
	public void TurningTheDeviceReachesTheMenuCameraTheRideGuiAndItsScrollArea() {
		Load("MainMenu");
		Camera models = Driver.Find("modelCamera").GetComponent<Camera>();
		// At the starting 1024x768 landscape screen, the model camera draws into the top three
		// quarters of the viewport.
		Assert.Equal(new Rect(0, 0.25f, 1, 0.75f), models.rect);
		// The expected size is 14 divided by twice the aspect ratio: 1024/768 ≈ 1.333, so 14 /
		// 2.667 ≈ 5.25.
		Assert.Equal(14 / (2 * 1024f / 768), models.orthographicSize, 3);
		Driver.Resize(768, 1024);
		// After turning to 768x1024 the aspect is 0.75, so the size grows to 14 / 1.5 ≈ 9.333. The
		// resize alone must reach the camera.
		Assert.Equal(14 / (2 * 768f / 1024), models.orthographicSize, 3);
		Assert.Equal(320, Get<QuickRideSelect>().scrollArea.VisibleAreaLength);
		Assert.Equal(ScreenOrientation.Portrait, DeviceDistinctor.currentOrientation());
		// A 768x1024 portrait screen still counts as an iPad; it stops counting once half
		// resolution makes the width 384.
		Assert.True(DeviceDistinctor.isIpad());

		Load("MerryGoRound");
		Driver.Back();
		Transform panel = Driver.Find("MerryGoRoundPanelGUI").transform;
		// The panel scale is the cube root of three ratios multiplied together: 160/163 × 768/320
		// × 1024/480 ≈ 5.026, which gives a scale of about 1.713.
		float scale = Mathf.Pow(160 / 163f * 768 / 320 * 1024 / 480, 1 / 3f);
		Assert.Equal(scale, panel.localScale.x, 3);
		// The six settings rows sit 50 apart, except for a 40 gap between the second and third
		// rows.
		Assert.Equal(new[] { 0f, -50, -90, -140, -190, -240 }, Driver.Find("settingsContent").transform.Cast<Transform>().Select(t => t.localPosition.y));
		tk2dUIScrollableArea area = Driver.Find("settingsTab").GetComponent<tk2dUIScrollableArea>();
		// The visible length is the screen height in panel units minus 85: 1024 / 1.713 ≈ 597.8,
		// which leaves about 512.8.
		Assert.Equal(1024 / scale - 85, area.VisibleAreaLength, 2);
		Assert.Equal(290 * 1.05f, area.ContentLength, 2);

		Driver.Click("halfResolutionToggle");
		UnityPlayer.Step();
		Assert.Equal(384, Screen.width);
		Assert.Equal(scale / 2, panel.localScale.x, 3);
		// Halving the screen also halves the panel scale, so 512 / 0.8565 − 85 is still about
		// 512.8 panel units.
		Assert.Equal(512 / (scale / 2) - 85, area.VisibleAreaLength, 2);
		Assert.False(DeviceDistinctor.isIpad());
	}

	[Fact]
	public void RideSceneSetsItsPhysicsStepAndGivesTheOldOneBack() {
		// A value other than the ride's 0.02 is set first, so the test can see the old step given
		// back on leaving.
		Time.fixedDeltaTime = 0.01f;
		Load("MerryGoRound");
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Load("MainMenu");
		Assert.Equal(0.01f, Time.fixedDeltaTime);
	}

	// A row wraps to the next line once it has passed maxSize.
	[Fact]
	public void HorizontalLayoutPlacesWithMarginsAndWrapsPastMaxSize() {
		HorizontalLayout row = new GameObject("row").AddComponent<HorizontalLayout>();
		row.marginBetweenElements = 10;
		row.maxSize = 100;
		for (int i = 0; i < 5; i++) {
			GameObject item = new GameObject("item" + i);
			item.transform.parent = row.transform;
			// These starting x offsets show that doLayout overwrites existing positions.
			item.transform.localPosition = new Vector3(i, 0, 0);
			item.AddComponent<ILayoutableElement>().size = new Vector2(40, 20);
		}
		row.doLayout();
		// Each item is 40 wide with a 10 gap, so the items go at 0, 50 and 100. The third one ends
		// at 140, past 100, so the fourth wraps to y = −(20 + 10) = −30.
		Assert.Equal(new[] { new Vector2(0, 0), new Vector2(50, 0), new Vector2(100, 0), new Vector2(0, -30), new Vector2(50, -30) },
				row.transform.Cast<Transform>().Select(t => (Vector2) t.localPosition));
	}
}

// The 2D Toolkit controls and GoKit tweens as the game's sliders and restraints use them.
using System.IO;
using UnityEngine;
using Xunit;

public class UIAndTweenTests {
	/// <summary>
	/// Builds each object by hand on a freshly reset engine, with no scenes registered.
	/// </summary>
	public UIAndTweenTests() {
		UnityPlayer.DataPath = Path.Combine(Path.GetTempPath(), "frs-ui-" + Path.GetRandomFileName());
		UnityPlayer.Reset();
	}

	static T Add<T>(string name, Transform parent = null) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	// How far a transform's z angle is from the given angle, in -180..180.
	static float Turn(Transform t, float angle) {
		// Wraps the difference into 0..360 and then shifts it. For example, z = 350 against −10
		// gives 350 + 10 + 180 = 540, which wraps to 180 and returns 0.
		return Mathf.Repeat(t.localEulerAngles.z - angle + 180, 360) - 180;
	}

	static void Press(tk2dUIItem item) {
		// A touch in its Began phase, placed at the item's own position.
		item.Press(new tk2dUITouch(TouchPhase.Began, 0, item.transform.position, Vector2.zero, 0f));
	}

	[Fact]
	public void SnappingSliderReportsTheValueAndStateWhenTheThumbIsReleased() {
		tk2dUIScrollbar bar = Add<tk2dUIScrollbar>("slider");
		bar.thumbBtn = Add<tk2dUIItem>("thumbBtn", bar.transform);
		bar.barUIItem = Add<tk2dUIItem>("barUIItem", bar.transform);
		SnappingSlider slider = bar.gameObject.AddComponent<SnappingSlider>();
		slider.scrollBar = bar;
		SteppedSnappingSlider stepped = bar.gameObject.AddComponent<SteppedSnappingSlider>();
		stepped.snappingSlider = slider;
		stepped.states = new[] { "off", "slow", "fast" };
		float reported = -1;
		string state = null;
		slider.OnValueChanged += s => reported = s.Value;
		stepped.OnStateChanged += s => state = s.CurrentState;
		// Lets the new components run one frame before the thumb is pressed.
		UnityPlayer.Step();

		Press(bar.thumbBtn);
		bar.Value = 1.5f;
		bar.Value = 0.8f;
		// While the thumb is held, value changes, including the out-of-range 1.5, report nothing.
		Assert.Equal(-1, reported);
		bar.thumbBtn.Release();
		// On release only the last value, 0.8, is reported. With three states it lands in the top
		// one, and 0.3 lands in the middle one.
		Assert.Equal(0.8f, reported);
		Assert.Equal("fast", state);

		bar.thumbBtn.Press(new tk2dUITouch());
		bar.Value = 0.3f;
		// Leaving the thumb counts as letting go, the same as releasing it.
		bar.thumbBtn.Exit();
		Assert.Equal(0.3f, reported);
		Assert.Equal("slow", state);
	}

	[Fact]
	public void ComplexRestraintsOpenAndCloseToTheirAngles() {
		ComplexMovingRestraintController restraints = Add<ComplexMovingRestraintController>("restraints");
		restraints.gameObject.AddComponent<AudioSource>();
		Transform bar0 = new GameObject("bar0").transform, bar1 = new GameObject("bar1").transform;
		// bar1 starts at 10 degrees. The opened angles are added to each bar's starting angle, so
		// bar1 opens to 55 and bar0 to −60.
		bar1.localEulerAngles = new Vector3(0, 0, 10);
		restraints.transforms = new[] { bar0, bar1 };
		restraints.axisIndex = 2;
		restraints.openedLocalEulers = new[] { -60f, 45f };
		UnityPlayer.Step();
		// The restraints start opening by themselves after the first frame.
		Assert.True(restraints.isOpening());

		UnityPlayer.Run(1.1f);
		Assert.True(restraints.isOpened());
		Assert.Equal(0, Turn(bar0, -60), 2);
		Assert.Equal(0, Turn(bar1, 55), 2);

		restraints.close();
		Assert.True(restraints.isClosing());
		Assert.False(restraints.isOpened());
		UnityPlayer.Run(0.5f);
		// Closing takes more than 0.5 seconds and is done within 1.1.
		Assert.False(restraints.isClosed());
		UnityPlayer.Run(0.6f);
		Assert.True(restraints.isClosed());
		// Closing brings each bar back to its starting angle, 0 and 10, not to zero.
		Assert.Equal(0, Turn(bar0, 0), 2);
		Assert.Equal(0, Turn(bar1, 10), 2);

		// Toggling closed restraints opens them again to the same angles.
		restraints.toggle();
		UnityPlayer.Run(1.1f);
		Assert.True(restraints.isOpened());
		Assert.Equal(0, Turn(bar1, 55), 2);
	}
}

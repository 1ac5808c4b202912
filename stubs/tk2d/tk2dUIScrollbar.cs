// Stand-in for 2D Toolkit's tk2dUIScrollbar: a 0..1 value that places the thumb along the bar and raises OnScroll when it changes.
using System;
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour {
	public enum Axes { XAxis, YAxis }

	public Axes scrollAxes = Axes.XAxis;
	public float scrollBarLength;
	public tk2dUIItem barUIItem, thumbBtn;
	[SerializeField]
	Transform thumb;
	float percent;

	public event Action<tk2dUIScrollbar> OnScroll;

	// The moving thumb; the thumb button's own transform unless another is set.
	public Transform thumbTransform {
		get { return thumb != null ? thumb : thumbBtn != null ? thumbBtn.transform : null; }
		set { thumb = value; }
	}

	public float Value {
		get { return percent; }
		set {
			value = Mathf.Clamp01(value);
			if (value != percent) {
				percent = value;
				PlaceThumb();
				if (OnScroll != null) OnScroll(this);
			}
		}
	}

	void PlaceThumb() {
		Transform t = thumbTransform;
		if (t != null) {
			Vector3 p = t.localPosition;
			if (scrollAxes == Axes.XAxis) {
				p.x = percent * scrollBarLength;
			} else {
				p.y = -percent * scrollBarLength;
			}
			t.localPosition = p;
		}
	}
}

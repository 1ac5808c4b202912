// Stand-in for 2D Toolkit's tk2dUIScrollableArea: moves its content container by a 0..1 scroll value; nothing is clipped or dragged.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour {
	public GameObject contentContainer;
	public tk2dUIScrollbar.Axes scrollAxes = tk2dUIScrollbar.Axes.YAxis;
	[SerializeField]
	float contentLength, visibleAreaLength;
	float percent;

	public float ContentLength {
		get { return contentLength; }
		set { contentLength = value; Place(); }
	}

	public float VisibleAreaLength {
		get { return visibleAreaLength; }
		set { visibleAreaLength = value; Place(); }
	}

	public float Value {
		get { return percent; }
		set { SetScrollPercentWithoutEvent(value); }
	}

	public void SetScrollPercentWithoutEvent(float value) {
		percent = Mathf.Clamp01(value);
		Place();
	}

	void Place() {
		if (contentContainer == null) {
			return;
		}
		float offset = percent * Mathf.Max(0, contentLength - visibleAreaLength);
		Transform t = contentContainer.transform;
		Vector3 p = t.localPosition;
		if (scrollAxes == tk2dUIScrollbar.Axes.XAxis) {
			p.x = -offset;
		} else {
			p.y = offset;
		}
		t.localPosition = p;
	}

	// How far the content's sprites reach from the container's origin along the scroll axis, in container units.
	public float MeasureContentLength() {
		Transform c = contentContainer.transform;
		float length = 0;
		foreach (tk2dBaseSprite s in contentContainer.GetComponentsInChildren<tk2dBaseSprite>()) {
			Bounds b = s.GetBounds();
			Vector3 p = s.transform.position, scale = s.transform.lossyScale;
			length = Mathf.Max(length, scrollAxes == tk2dUIScrollbar.Axes.XAxis
				? (p.x - c.position.x + (b.center.x + b.extents.x) * scale.x) / c.lossyScale.x
				: (c.position.y - p.y - (b.center.y - b.extents.y) * scale.y) / c.lossyScale.y);
		}
		return length;
	}
}

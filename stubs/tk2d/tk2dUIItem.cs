// Stand-in for 2D Toolkit's tk2dUIItem and tk2dUITouch: a pressable UI item raising tk2d's events; nothing is hit-tested or drawn.
using System;
using UnityEngine;

public struct tk2dUITouch {
	public tk2dUITouch(TouchPhase phase, int fingerId, Vector2 position, Vector2 deltaPosition, float deltaTime) { }
}

public class tk2dUIItem : MonoBehaviour {
	public event Action OnDown, OnRelease, OnUp, OnClick;
	public event Action<tk2dUIItem> OnDownUIItem, OnReleaseUIItem, OnClickUIItem;

	public bool IsPressed { get; private set; }

	// A finger goes down on the item.
	public void Press(tk2dUITouch touch) {
		if (IsPressed) {
			return;
		}
		IsPressed = true;
		tk2dUIManager.Track(this, true);
		if (OnDown != null) OnDown();
		if (OnDownUIItem != null) OnDownUIItem(this);
	}

	// The finger is lifted over the item: a click.
	public void Release() {
		if (!End()) {
			return;
		}
		if (OnUp != null) OnUp();
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
	}

	// The finger leaves the item while down: no click.
	public void Exit() {
		End();
	}

	bool End() {
		if (!IsPressed) {
			return false;
		}
		IsPressed = false;
		tk2dUIManager.Track(this, false);
		if (OnRelease != null) OnRelease();
		if (OnReleaseUIItem != null) OnReleaseUIItem(this);
		return true;
	}

	// A child item's parent item matters only to hit-testing, which there is none of here.
	public void InternalSetIsChildOfAnotherUIItem(bool state) {
	}

	public void UpdateParent() {
	}
}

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

	// The finger is lifted over the item: OnUp and a click, then OnRelease, as tk2d raises them.
	public void Release() {
		End(true);
	}

	// The finger leaves the item while down and the touch ends: OnUp without a click, then OnRelease.
	public void Exit() {
		End(false);
	}

	void End(bool click) {
		if (!IsPressed) {
			return;
		}
		IsPressed = false;
		tk2dUIManager.Track(this, false);
		if (OnUp != null) OnUp();
		if (click) {
			if (OnClick != null) OnClick();
			if (OnClickUIItem != null) OnClickUIItem(this);
		}
		if (OnRelease != null) OnRelease();
		if (OnReleaseUIItem != null) OnReleaseUIItem(this);
	}

	// A child item's parent item matters only to hit-testing, which there is none of here.
	public void InternalSetIsChildOfAnotherUIItem(bool state) {
	}

	public void UpdateParent() {
	}
}

// Stand-in for 2D Toolkit's tk2dUIManager: knows the pressed items and raises OnAnyPress for a touch; no input polling.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour {
	static tk2dUIManager instance;

	public static tk2dUIManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType(typeof(tk2dUIManager)) as tk2dUIManager;
			}
			if (instance == null) {
				GameObject go = new GameObject("tk2dUIManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<tk2dUIManager>();
			}
			return instance;
		}
	}

	public event Action OnAnyPress;

	List<tk2dUIItem> pressed = new List<tk2dUIItem>();

	public tk2dUIItem PressedUIItem {
		get { return PressedUIItems.Length > 0 ? pressed[0] : null; }
	}

	// Items still pressed, destroyed ones left out.
	public tk2dUIItem[] PressedUIItems {
		get {
			pressed.RemoveAll(i => i == null);
			return pressed.ToArray();
		}
	}

	// A finger goes down on the screen, on item or (null) on no item; item.Press alone is no touch.
	public void TouchDown(tk2dUIItem item) {
		if (item != null) {
			item.Press(new tk2dUITouch(TouchPhase.Began, 0, item.transform.position, Vector2.zero, 0f));
		}
		if (OnAnyPress != null) OnAnyPress();
	}

	internal static void Track(tk2dUIItem item, bool down) {
		if (down) {
			Instance.pressed.Add(item);
		} else if (instance != null) {
			instance.pressed.Remove(item);
		}
	}
}

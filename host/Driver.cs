/*
 * Touch and the screen for the host: finds an active object by name ("name", or "ancestor/name", or
 * the text a button shows) and presses, releases, clicks or drags its 2D Toolkit control, taps and
 * drags on the screen, changes the screen's size, presses the back key, and shows the active scene
 * as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Driver {
	// touched: only a control a finger can reach, not collapsed to nothing (its scale or an ancestor's 0 on x or y).
	public static GameObject Find(string name, bool touched = false) {
		string[] path = name.Split('/');
		string last = path[path.Length - 1];
		GameObject found = UnityPlayer.Objects.FirstOrDefault(g => g && g.activeInHierarchy && (g.name == last || Shows(g, last)) &&
				(path.Length == 1 || Under(g.transform.parent, path[0])) && !(touched && Collapsed(g.transform)));
		if (found == null) {
			throw new ArgumentException("no active object " + name);
		}
		return found;
	}

	static bool Under(Transform t, string ancestor) {
		for (; t != null; t = t.parent) {
			if (t.name == ancestor) {
				return true;
			}
		}
		return false;
	}

	// A button showing text, as each entry of the recorder's list shows its record's name.
	static bool Shows(GameObject g, string text) {
		return g.GetComponent<tk2dUIItem>() != null && g.GetComponentsInChildren<tk2dTextMesh>().Any(t => t.text == text);
	}

	static bool Collapsed(Transform t) {
		for (; t != null; t = t.parent) {
			if (t.localScale.x == 0 || t.localScale.y == 0) {
				return true;
			}
		}
		return false;
	}

	static tk2dUIItem Item(string name, bool touched = false) {
		tk2dUIItem item = Find(name, touched).GetComponent<tk2dUIItem>();
		if (item == null) {
			throw new ArgumentException(name + " is no button");
		}
		return item;
	}

	public static void Press(string name) {
		tk2dUIManager.Instance.TouchDown(Item(name, true));
		UnityPlayer.Step();
	}

	public static void Release(string name) {
		Item(name).Release();
		UnityPlayer.Step();
	}

	public static void Click(string name) {
		Press(name);
		Release(name);
	}

	// Drags a slider's thumb to value (0..1) and lets it go.
	public static void Slide(string name, float value) {
		tk2dUIScrollbar bar = Find(name, true).GetComponent<tk2dUIScrollbar>();
		if (bar == null) {
			throw new ArgumentException(name + " is no slider");
		}
		if (bar.thumbBtn != null) {
			tk2dUIManager.Instance.TouchDown(bar.thumbBtn);
		}
		UnityPlayer.Step();
		bar.Value = value;
		UnityPlayer.Step();
		if (bar.thumbBtn != null) {
			bar.thumbBtn.Release();
		}
		UnityPlayer.Step();
	}

	// A finger on the screen outside the controls: down at (x1, y1) in pixels from the bottom left, moved
	// to (x2, y2) over moves frames, and lifted.
	public static void Drag(float x1, float y1, float x2, float y2, int moves = 10) {
		Vector3 from = new Vector3(x1, y1, 0), to = new Vector3(x2, y2, 0);
		UnityPlayer.Touch(from, true);
		tk2dUIManager.Instance.TouchDown(null);
		UnityPlayer.Step();
		for (int i = 1; i <= moves; i++) {
			UnityPlayer.Touch(Vector3.Lerp(from, to, (float) i / moves), true);
			UnityPlayer.Step();
		}
		UnityPlayer.Touch(to, false);
		UnityPlayer.Step();
	}

	public static void Tap(float x, float y) {
		Drag(x, y, x, y, 0);
	}

	// The device's screen becomes width x height pixels; turning it swaps the two. The device reports
	// the orientation first, and ScreenManager turns the size to it, before the size is set.
	public static void Resize(int width, int height) {
		Screen.orientation = width > height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
		UnityPlayer.Step();
		Screen.SetResolution(width, height, true);
		UnityPlayer.Step(2);
	}

	public static void Back() {
		UnityPlayer.PressKey(KeyCode.Escape);
		UnityPlayer.Step(3);
	}

	// Parts the game moves without a hinge: the movers' own objects and those handed to them.
	static HashSet<Transform> Moved() {
		HashSet<Transform> moved = new HashSet<Transform>();
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
			if (b is HubController || b is AdjustableHubController || b is AdjustableVerticalHubController || b is AngleLiftController
					|| b is VerticalHubController || b is SinRotationController || b is RotationMotorController || b is RotateRideABit
					|| b is SlideRideUpAndDown || b is InterpolateRotationAccordingYPos || b is CopyTransformValuesFromOther || b is SwipeCamera) {
				moved.Add(b.transform);
			} else if (b is LoweringController lowering && lowering.objectToLower != null) {
				moved.Add(lowering.objectToLower.transform);
			} else if (b is VerticalGondelShot shot && shot.target != null) {
				moved.Add(shot.target);
			} else if (b is MoveStangenUpAndDown poles && poles.stangen != null) {
				moved.UnionWith(poles.stangen);
			} else if (b is MovableHydraulik hydraulik) {
				moved.Add(hydraulik.outer);
				moved.Add(hydraulik.inner);
			}
		}
		return moved;
	}

	// The queue's walkers, and the gondolas it boards with the riders seated in them.
	static HashSet<Transform> Queue() {
		HashSet<Transform> queue = new HashSet<Transform>(UnityEngine.Object.FindObjectsOfType<QueuePerson>().Select(p => p.transform));
		foreach (QueuePeopleController q in UnityEngine.Object.FindObjectsOfType<QueuePeopleController>()) {
			foreach (Transform gondola in q.gondolas) {
				queue.Add(gondola);
				queue.UnionWith(gondola.Cast<Transform>());
			}
		}
		return queue;
	}

	public static string Show() {
		StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + " screen " + Screen.width + "x" + Screen.height + "\n");
		HashSet<Transform> moved = Moved(), queue = Queue();
		RideOverViewController menu = UnityEngine.Object.FindObjectOfType(typeof(RideOverViewController)) as RideOverViewController;
		foreach (GameObject g in UnityPlayer.Objects.Where(g => g && g.activeInHierarchy)) {
			StringBuilder line = new StringBuilder();
			tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
			if (text != null && !string.IsNullOrEmpty(text.text) && text.color.a > 0) {
				line.Append(" text=\"" + text.text.Replace("\n", " ") + "\"");
			}
			tk2dUIToggleButtonX toggleX = g.GetComponent<tk2dUIToggleButtonX>();
			tk2dUIToggleButton toggle = g.GetComponent<tk2dUIToggleButton>();
			if (toggleX != null || toggle != null) {
				// A toggle with state objects shows the one its scripts left active.
				line.Append((toggleX != null ? toggleX.IsOn : toggle.onStateGO != null ? toggle.onStateGO.activeSelf : toggle.IsOn) ? " on" : " off");
			}
			SteppedSnappingSlider stepped = g.GetComponent<SteppedSnappingSlider>();
			if (stepped != null && stepped.states != null) {
				line.Append(" state=" + stepped.CurrentState);
			}
			tk2dUIScrollbar bar = g.GetComponent<tk2dUIScrollbar>();
			SnappingSlider snapping = g.GetComponent<SnappingSlider>();
			if (bar != null) {
				line.Append(" value=" + (snapping != null ? snapping.Value : bar.Value).ToString("0.00"));
			}
			AdjustableUIProgressBar status = g.GetComponent<AdjustableUIProgressBar>();
			if (status != null) {
				line.Append(" status=" + status.Value.ToString("0.00"));
			}
			Light light = g.GetComponent<Light>();
			if (light != null) {
				line.Append(light.enabled ? " light " + light.color : " light off");
			}
			Renderer renderer = g.GetComponent<Renderer>();
			if (renderer != null && !renderer.enabled) {
				line.Append(" renderer off");
			}
			Camera cam = g.GetComponent<Camera>();
			if (cam != null) {
				line.Append(" camera");
				if (g.GetComponent<Camera3DScaling>() != null) {
					line.Append(" size=" + cam.orthographicSize.ToString("0.00"));
				}
				line.Append(" viewport=" + cam.rect + " fov=" + cam.fieldOfView.ToString("0.0"));
			}
			if (g.GetComponent<ScaleGuiToScreenSize>() != null) {
				line.Append(" scale=" + g.transform.localScale.x.ToString("0.00"));
			}
			tk2dUIScrollableArea area = g.GetComponent<tk2dUIScrollableArea>();
			if (area != null) {
				line.Append(" scroll " + area.scrollAxes + " visible=" + area.VisibleAreaLength.ToString("0") + " content=" + area.ContentLength.ToString("0"));
			}
			HingeJoint joint = g.GetComponent<HingeJoint>();
			if (queue.Contains(g.transform)) {
				// Where they stand in the world: a seated rider where its gondola is, a gondola hanging as the wheel turns.
				line.Append(" position=" + g.transform.position + " rotation=" + g.transform.rotation.eulerAngles);
			} else if (joint != null) {
				line.Append(" rotation=" + g.transform.localEulerAngles + " motor=" + joint.motor.targetVelocity.ToString("0.0"));
			}
			if (moved.Contains(g.transform)) {
				line.Append(" position=" + g.transform.localPosition + " rotation=" + g.transform.localEulerAngles);
			}
			if (g.GetComponent<RideInfo>() != null) {
				line.Append(" ride");
			}
			// Listed: what has a state to show, a control, or the menu's new badge; hidden when it or a parent is collapsed.
			bool listed = line.Length > 0 || g.GetComponent<tk2dUIItem>() != null || (menu != null && g.transform == menu.newBadge);
			if (Collapsed(g.transform) && (listed || g.transform.localScale.x == 0 || g.transform.localScale.y == 0)) {
				line.Append(" hidden");
			}
			if (line.Length > 0 || listed) {
				s.Append("  " + g.name + line + "\n");
			}
		}
		return s.ToString();
	}
}

/*
 * Touch and the screen for the host: finds an active object by name ("name", or "ancestor/name") and
 * presses, releases, clicks or drags its 2D Toolkit control, presses the back key, and shows the
 * active scene as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Driver {
	public static GameObject Find(string name) {
		string[] path = name.Split('/');
		string last = path[path.Length - 1];
		GameObject found = UnityPlayer.Objects.FirstOrDefault(g => g && g.activeInHierarchy && g.name == last &&
				(path.Length == 1 || Under(g.transform.parent, path[0])));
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

	static tk2dUIItem Item(string name) {
		tk2dUIItem item = Find(name).GetComponent<tk2dUIItem>();
		if (item == null) {
			throw new ArgumentException(name + " is no button");
		}
		return item;
	}

	public static void Press(string name) {
		tk2dUIManager.Instance.TouchDown(Item(name));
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
		tk2dUIScrollbar bar = Find(name).GetComponent<tk2dUIScrollbar>();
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
					|| b is SlideRideUpAndDown || b is InterpolateRotationAccordingYPos || b is CopyTransformValuesFromOther) {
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

	public static string Show() {
		StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + " screen " + Screen.width + "x" + Screen.height + "\n");
		HashSet<Transform> moved = Moved();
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
			}
			HingeJoint joint = g.GetComponent<HingeJoint>();
			if (joint != null) {
				line.Append(" rotation=" + g.transform.localEulerAngles + " motor=" + joint.motor.targetVelocity.ToString("0.0"));
			}
			if (moved.Contains(g.transform)) {
				line.Append(" position=" + g.transform.localPosition + " rotation=" + g.transform.localEulerAngles);
			}
			if (g.GetComponent<RideInfo>() != null) {
				line.Append(" ride");
			}
			if (g.transform.localScale.x == 0 || g.transform.localScale.y == 0) {
				line.Append(" hidden");
			}
			if (line.Length > 0 || g.GetComponent<tk2dUIItem>() != null) {
				s.Append("  " + g.name + line + "\n");
			}
		}
		return s.ToString();
	}
}

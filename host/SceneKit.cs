/*
 * What a scene file and the inspector would hold, for the host's scene builders: objects named
 * after the fields that hold them, unset GUI control fields filled in, hinge joints with their
 * motors on, and the parts every ride scene has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneKit {
	// The light slider's states, as BasicCompactRideGUI's switch names them, from the soft colour cycle
	// that LightController runs as the scene opens to off.
	public static readonly string[] LightStates = { "fading2_light", "fading1_light", "strobe_light", "white_light",
			"red_light", "green_light", "blue_light", "yellow_light", "light_off" };
	public const int Cameras = 3;

	public static GameObject Obj(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
		}
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	// A body on a hinge joint turning about axis with its motor on, driven by a motor controller.
	public static T Motor<T>(string name, Transform parent, Vector3 axis, float maxSpeed = 50) where T : SmoothMotorController {
		GameObject go = Obj(name, parent);
		go.AddComponent<Rigidbody>();
		HingeJoint joint = go.AddComponent<HingeJoint>();
		joint.axis = axis;
		joint.useMotor = true;
		go.AddComponent<AudioSource>();
		T motor = go.AddComponent<T>();
		motor.maxSpeed = maxSpeed;
		return motor;
	}

	// An audio source with a one-second clip, for parts that time their sound by its length.
	public static AudioSource Sound(GameObject go) {
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = AudioClip.Create(go.name, 44100, 1, 44100, false);
		return a;
	}

	// Restraint handles turning about x, standing open as the scene starts.
	public static MovingRestraintController Restraint(string name, Transform parent, int handles = 4) {
		MovingRestraintController r = Add<MovingRestraintController>(name, parent);
		Sound(r.gameObject);
		r.handleTransforms = new Transform[handles];
		for (int i = 0; i < handles; i++) {
			r.handleTransforms[i] = Obj("handle" + i, r.transform).transform;
			r.handleTransforms[i].localRotation = Quaternion.Euler(89, 0, 0);
		}
		return r;
	}

	// Restraint bars tweened open by 60 degrees about y.
	public static ComplexMovingRestraintController ComplexRestraint(string name, Transform parent, int bars = 4) {
		ComplexMovingRestraintController r = Add<ComplexMovingRestraintController>(name, parent);
		Sound(r.gameObject);
		r.transforms = new Transform[bars];
		r.openedLocalEulers = new float[bars];
		for (int i = 0; i < bars; i++) {
			r.transforms[i] = Obj("bar" + i, r.transform).transform;
			r.openedLocalEulers[i] = 60;
		}
		return r;
	}

	// Fills c's unset public control fields the way the inspector would.
	public static T Fill<T>(T c) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			object v = f.GetValue(c);
			if (v == null || (v is UnityEngine.Object && !(UnityEngine.Object) v)) {
				v = Make(f.FieldType, f.Name, c.transform);
				if (v != null) {
					f.SetValue(c, v);
				}
			}
		}
		return c;
	}

	static object Make(Type t, string name, Transform parent) {
		if (t == typeof(GameObject)) {
			return Obj(name, parent);
		}
		if (t == typeof(Transform)) {
			return Obj(name, parent).transform;
		}
		if (t == typeof(tk2dUIScrollbar) || t == typeof(SnappingSlider) || t == typeof(SteppedSnappingSlider)) {
			return Slider(name, parent, t);
		}
		if (t == typeof(tk2dUIItem) || typeof(tk2dUIBaseItemControl).IsAssignableFrom(t)) {
			GameObject go = Obj(name, parent);
			tk2dUIItem item = go.AddComponent<tk2dUIItem>();
			if (t == typeof(tk2dUIItem)) {
				return item;
			}
			tk2dUIBaseItemControl control = (tk2dUIBaseItemControl) go.AddComponent(t);
			control.uiItem = item;
			return control;
		}
		if (t == typeof(tk2dTextMesh) || typeof(tk2dBaseSprite).IsAssignableFrom(t)) {
			GameObject go = Obj(name, parent);
			go.AddComponent<MeshRenderer>();
			return go.AddComponent(t);
		}
		if (t == typeof(tk2dUIScrollableArea)) {
			return Fill(Add<tk2dUIScrollableArea>(name, parent));
		}
		if (t == typeof(AdjustableUIProgressBar)) {
			AdjustableUIProgressBar bar = Add<AdjustableUIProgressBar>(name, parent);
			bar.scalableBar = Obj("scalableBar", bar.transform).transform;
			return bar;
		}
		return null;
	}

	// A scrollbar with its thumb and bar, and the snapping slider parts on the same object.
	static Component Slider(string name, Transform parent, Type t) {
		tk2dUIScrollbar bar = Add<tk2dUIScrollbar>(name, parent);
		bar.thumbBtn = Add<tk2dUIItem>("thumbBtn", bar.transform);
		bar.barUIItem = Add<tk2dUIItem>("barUIItem", bar.transform);
		if (t == typeof(tk2dUIScrollbar)) {
			return bar;
		}
		SnappingSlider slider = bar.gameObject.AddComponent<SnappingSlider>();
		slider.scrollBar = bar;
		if (t == typeof(SnappingSlider)) {
			return slider;
		}
		SteppedSnappingSlider stepped = bar.gameObject.AddComponent<SteppedSnappingSlider>();
		stepped.snappingSlider = slider;
		return stepped;
	}

	public static T[] Many<T>(string name, Transform parent, int count) where T : Component {
		T[] all = new T[count];
		for (int i = 0; i < count; i++) {
			all[i] = (T) Make(typeof(T), name + i, parent);
		}
		return all;
	}

	public static string[] States(string prefix, int count) {
		string[] states = new string[count];
		for (int i = 0; i < count; i++) {
			states[i] = prefix + i;
		}
		return states;
	}

	// Lets the hint that a ride controller names id pulse the control target.
	public static void HintAlias(string id, Component target) {
		HintGUI hints = UnityEngine.Object.FindObjectOfType(typeof(HintGUI)) as HintGUI;
		hints.hintObjects = hints.hintObjects.Append(target.gameObject).ToArray();
		hints.hintObjectIDs = hints.hintObjectIDs.Append(id).ToArray();
	}

	// The parts every ride scene has, around the ride's controller and its two GUIs. groups gives
	// the running-light group of each running light.
	public static void RideCommon(BasicRideController ride, BasicCompactRideGUI compact, BasicPanelRideGUI panel, params int[] groups) {
		Transform root = Obj("Ride scene").transform;
		if (ride.GetComponent<AudioSource>() == null) {
			ride.gameObject.AddComponent<AudioSource>();
		}
		// ScreenManager makes its one lasting instance when first asked, keeping the start size across scenes.
		Add<SettingsController>("SettingsController");
		Add<QualityManager>("QualityManager");
		Add<SetPhysicsForThisScene>("SetPhysicsForThisScene");
		Obj("enviorment", root).tag = "enviorment";
		ride.fogEmitter = Add<ParticleEmitter>("fog", root);
		ride.fogEmitter.emit = false;

		CameraChange cams = Add<CameraChange>("CameraChange", root);
		cams.cameras = new Camera[Cameras];
		cams.landscapeCameras = new Camera[0];
		for (int i = 0; i < Cameras; i++) {
			cams.cameras[i] = Add<Camera>("camera" + i, cams.transform);
			cams.cameras[i].fieldOfView = 60;
			cams.cameras[i].gameObject.AddComponent<MobileBloomC>();
		}
		// A drag turns the first camera, up to 20 degrees up or down and 45 to either side.
		SwipeCamera swipe = cams.cameras[0].gameObject.AddComponent<SwipeCamera>();
		swipe.speed = 50;
		swipe.minRotation = new Vector3(-20, -45, 0);
		swipe.maxRotation = new Vector3(20, 45, 0);
		cams.gameObject.AddComponent<BloomReducerAtDay>();

		LightController lights = Add<LightController>("LightController", root);
		lights.spots = new Light[4];
		for (int i = 0; i < lights.spots.Length; i++) {
			lights.spots[i] = Add<Light>("spot" + i, lights.transform);
		}

		LauflichtController running = Add<LauflichtController>("LauflichtController", root);
		running.lauflichterGroupAssignments = groups;
		running.lauflichter = new Lauflicht[groups.Length];
		for (int i = 0; i < groups.Length; i++) {
			GameObject go = Obj("lauflicht" + i, running.transform);
			go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Self-Illumin/Diffuse"));
			running.lauflichter[i] = go.AddComponent<Lauflicht>();
			running.lauflichter[i].frames = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		}

		DayNight dayNight = Add<DayNight>("DayNight", root);
		dayNight.skyboxMat = new Material(Shader.Find("Skybox/Blend"));
		// A light cone's material takes the spots' colour and fades by day.
		AdjustMaterialToSetLight cone = Add<AdjustMaterialToSetLight>("lightCone", lights.transform);
		cone.lightController = lights;
		cone.dayNight = dayNight;
		cone.gameObject.AddComponent<MeshRenderer>().material = cone.mat = new Material(Shader.Find("Particles/Additive"));

		PeopleController people = Add<PeopleController>("PeopleController", root);
		people.peopleInRide = new Transform[4];
		for (int i = 0; i < people.peopleInRide.Length; i++) {
			people.peopleInRide[i] = Obj("rider" + i, ride.transform).transform;
		}

		Fill(compact);
		compact.panelRideGUI = panel;
		compact.cameraSlider.states = States("camera", Cameras);
		compact.lightSlider.states = LightStates;
		panel.compactGUI = compact;
		panel.ordererCameraButtons = Many<tk2dUIToggleButtonX>("cameraButton", panel.transform, Cameras);
		panel.ordererLightColorButtons = Many<tk2dUIToggleButtonX>("lightColorButton", panel.transform, 5);
		Fill(panel);
		// The ride controls sit on the panel tab; the close button, tab switch, background and tabs on the panel.
		foreach (Transform t in panel.transform.Cast<Transform>().ToArray()) {
			if (t != panel.closeButton.transform && t != panel.tabToggleButton.transform && t != panel.panelBackground.transform
					&& t.gameObject != panel.settingsTab && t.gameObject != panel.panelTab && t.gameObject != panel.panelUI) {
				t.parent = panel.panelTab.transform;
			}
		}
		panel.panelBackground.transform.localScale = new Vector3(200, 320, 1);
		// The running lights run from the start.
		foreach (Component gui in new Component[] { compact, panel }) {
			foreach (FieldInfo f in gui.GetType().GetFields().Where(f => f.FieldType == typeof(tk2dUIToggleButtonX) && f.Name.Contains("LLTo"))) {
				((tk2dUIToggleButtonX) f.GetValue(gui)).isOnAtStart = true;
			}
		}
		// The panel's horn shows its on state only while held; the scene holds it off.
		ToggleButonStartOff horn = panel.hornButton.gameObject.AddComponent<ToggleButonStartOff>();
		horn.uiItem = panel.hornButton;
		horn.offStateGO = Obj("offState", horn.transform);
		horn.onStateGO = Obj("onState", horn.transform);
		horn.onStateGO.SetActive(false);
		horn.gameObject.AddComponent<ShowTogglingStateToggleButton>();
		// The settings tab scrolls a column of its controls; the compact bar is a row of its controls.
		GameObject settings = Obj("settingsContent", panel.settingsTab.transform);
		Fill(settings.AddComponent<SettingsGUI>());
		VerticalLayout column = settings.AddComponent<VerticalLayout>();
		column.marginBetweenElements = 10;
		foreach (Transform t in settings.transform) {
			if (t.GetComponent<tk2dUIScrollbar>() != null) {
				t.gameObject.AddComponent<tk2dSlicedSprite>().dimensions = new Vector2(200, 30);
				t.gameObject.AddComponent<LayoutableSlicedSprite>();
			} else {
				t.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 40, 1);
				t.gameObject.AddComponent<LayoutableButton>();
			}
		}
		panel.settingsTab.AddComponent<tk2dUIScrollableArea>().contentContainer = settings;
		panel.settingsTab.AddComponent<SetVisibleAreaOfScrolling>().verticalLayout = column;
		compact.gameObject.AddComponent<HorizontalLayout>().marginBetweenElements = 10;
		foreach (Transform t in compact.transform) {
			SnappingSlider slider = t.GetComponent<SnappingSlider>();
			if (slider != null) {
				slider.scrollBar.thumbBtn.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
				t.gameObject.AddComponent<LayoutableSnappingSlider>();
			} else if (t.GetComponent<tk2dUIItem>() != null) {
				t.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
				t.gameObject.AddComponent<LayoutableButton>();
			}
		}

		// Each slider of the compact bar has a value bubble beside its knob: motors in per cent, the camera
		// by number with its icon, the lights by state name, the light's bubble in the light's colour.
		foreach (SnappingSlider slider in compact.gameObject.GetComponentsInChildren<SnappingSlider>()) {
			SnappingSliderValueBubble bubble = Add<SnappingSliderValueBubble>("valueBubble", slider.transform);
			bubble.snappingSlider = slider;
			bubble.explanationBubbleGrafic = (tk2dSprite) Make(typeof(tk2dSprite), "explanationBubble", bubble.transform);
			bubble.content = Obj("content", bubble.transform);
			tk2dTextMesh text = (tk2dTextMesh) Make(typeof(tk2dTextMesh), slider.name + "Value", bubble.content.transform);
			SteppedSnappingSlider stepped = slider.GetComponent<SteppedSnappingSlider>();
			if (stepped == compact.cameraSlider) {
				StateIndexValueText index = bubble.gameObject.AddComponent<StateIndexValueText>();
				index.steppedSnappingSlider = stepped;
				index.textMeshInstance = text;
				ActivateGameObjectOnState icons = bubble.gameObject.AddComponent<ActivateGameObjectOnState>();
				icons.steppedSnappingSlider = stepped;
				icons.representationObjects = new GameObject[Cameras];
				for (int i = 0; i < Cameras; i++) {
					icons.representationObjects[i] = Obj("cameraIcon" + i, bubble.content.transform);
				}
			} else if (stepped != null) {
				LocalizedStateValueText state = bubble.gameObject.AddComponent<LocalizedStateValueText>();
				state.steppedSnappingSlider = stepped;
				state.textMesh = text;
				state.stateIndicesToShowText = new int[0];
			} else if (slider != compact.dayNightSlider) {
				PercentageValueText percent = bubble.gameObject.AddComponent<PercentageValueText>();
				percent.valueBubble = bubble;
				percent.textMeshInstance = text;
			}
			if (stepped == compact.lightSlider) {
				StepColorValueBubble colors = bubble.gameObject.AddComponent<StepColorValueBubble>();
				colors.steppedSnappingSlider = stepped;
				colors.snappingSliderValueBubble = bubble;
				colors.colorsForStates = new[] { Color.white, Color.white, Color.white, Color.white, Color.red, Color.green, Color.blue, Color.yellow, Color.black };
			}
		}

		// The motors' sound rises with their speed.
		foreach (SmoothMotorController motor in ride.gameObject.GetComponentsInChildren<SmoothMotorController>()) {
			motor.gameObject.AddComponent<MotorSoundPitch>();
		}

		// Hints point at the compact bar's and the panel's ride controls by their field names; the hint text
		// has a shadow that fades with it.
		HintGUI hints = Add<HintGUI>("HintGUI", root);
		hints.gameObject.AddComponent<tk2dTextMesh>();
		tk2dShadowedText shadow = hints.gameObject.AddComponent<tk2dShadowedText>();
		shadow.shadowColor = Color.black;
		shadow.displacement = new Vector2(2, -2);
		hints.gameObject.AddComponent<tk2dColorAlsoChildrenSprite>().onlyTransparency = true;
		List<GameObject> hinted = new List<GameObject>();
		foreach (Transform t in compact.transform.Cast<Transform>().Concat(panel.panelTab.transform.Cast<Transform>())) {
			hinted.Add(t.gameObject);
		}
		hints.hintObjects = hinted.ToArray();
		hints.hintObjectIDs = hinted.ConvertAll(g => g.name).ToArray();

		// The recorder replays the compact bar's controls.
		foreach (Transform t in compact.transform) {
			if (t.GetComponent<SnappingSlider>() != null) {
				t.gameObject.AddComponent<RecordableSlider>();
			} else if (t.GetComponent<tk2dUIItem>() != null) {
				t.gameObject.AddComponent<RecordableClick>();
			}
		}
		Add<UIRecorder>("UIRecorder", root);
		RecordingCompactGUI recording = Fill(Add<RecordingCompactGUI>("RecordingCompactGUI", root));
		// The popover holds the record button and the scrolling list; a list item is a button with its name.
		recording.recordNowButton.transform.parent = recording.recordingPopover.transform;
		recording.recordsScrollArea.transform.parent = recording.recordingPopover.transform;
		recording.recordItemsHolder.parent = recording.recordsScrollArea.contentContainer.transform;
		recording.recordItemsHolder.gameObject.AddComponent<HorizontalLayout>();
		// The list scrolls along its row of records, across the popover's 240 units.
		recording.recordsScrollArea.scrollAxes = tk2dUIScrollbar.Axes.XAxis;
		recording.recordsScrollArea.VisibleAreaLength = 240;
		GameObject item = UnityPlayer.Prefab(recording.recordItemPrefab).gameObject;
		item.AddComponent<tk2dUIItem>();
		item.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
		item.AddComponent<LayoutableButton>();
		Make(typeof(tk2dTextMesh), "text", item.transform);
		// The GUI roots sit apart from the ride, before the GUI camera, and scale to the screen.
		foreach (Component gui in new Component[] { compact, panel, hints, recording }) {
			gui.transform.position = new Vector3(0, 0, -100);
			gui.gameObject.AddComponent<ScaleGuiToScreenSize>();
		}
	}
}

// Stand-in for 2D Toolkit's tk2dUIBaseItemControl, tk2dUIToggleButton and tk2dUIToggleControl: toggles flip on their item's click (or press).
using System;
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour {
	public tk2dUIItem uiItem;

	void Awake() {
		if (uiItem == null) {
			uiItem = GetComponent<tk2dUIItem>();
		}
	}

	public static void ChangeGameObjectActiveStateWithNullCheck(GameObject go, bool active) {
		if (go != null && go.activeSelf != active) {
			go.SetActive(active);
		}
	}
}

public class tk2dUIToggleButton : tk2dUIBaseItemControl {
	public GameObject offStateGO, onStateGO;
	public bool activateOnPress;
	[SerializeField]
	bool isOn;

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn {
		get { return isOn; }
		set {
			if (isOn != value) {
				isOn = value;
				SetState();
				if (OnToggle != null) OnToggle(this);
			}
		}
	}

	void Start() {
		SetState();
	}

	void OnEnable() {
		if (uiItem) {
			uiItem.OnClick += ButtonClick;
			uiItem.OnDown += ButtonDown;
		}
	}

	void OnDisable() {
		if (uiItem) {
			uiItem.OnClick -= ButtonClick;
			uiItem.OnDown -= ButtonDown;
		}
	}

	void ButtonClick() {
		if (!activateOnPress) IsOn = !IsOn;
	}

	void ButtonDown() {
		if (activateOnPress) IsOn = !IsOn;
	}

	void SetState() {
		ChangeGameObjectActiveStateWithNullCheck(offStateGO, !isOn);
		ChangeGameObjectActiveStateWithNullCheck(onStateGO, isOn);
	}
}

public class tk2dUIToggleControl : tk2dUIToggleButton {
}

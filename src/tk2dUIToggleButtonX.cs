/*
 * A toggle button that keeps its own isOn state, shows offStateGO or onStateGO to match, and
 * raises OnToggle when the state changes. Either a click or a press flips IsOn, depending on
 * activateOnPress. setIsOnWithoutEvents sets the state silently, which Start uses to apply
 * isOnAtStart.
 */
using UnityEngine;

public class tk2dUIToggleButtonX : tk2dUIToggleButton 
{
	public event System.Action<tk2dUIToggleButtonX> OnToggle;

	public bool isOnAtStart = false;
	
	/// <summary>
	/// Not serialized, so the state is not saved with the scene; its starting value comes from
	/// isOnAtStart.
	/// </summary>
	[System.NonSerialized]
	protected bool isOn = false;
	
	private bool sendEvents = true;
	
	void Start()
	{
		setIsOnWithoutEvents(isOnAtStart);
	}
	
	public bool IsOn
	{
		get
		{
			return isOn;
		}
		set
		{
			if (isOn != value) 
			{
				isOn = value;
				SetState();
				if (sendEvents && OnToggle != null) 
				{
					OnToggle(this);
				}
			}
		}
	}
	
	public void setIsOnWithoutEvents(bool isOn)
	{
		sendEvents = false;
		IsOn = !IsOn; // so that a real change is made
		// Together with the flip above, this runs SetState even when the requested value equals
		// the current one. For example, false to true to false ends at false with the GameObjects
		// in sync.
		IsOn = isOn;
		sendEvents = true;
	}
	
	protected void SetState() 
	{
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(offStateGO, !isOn);
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(onStateGO, isOn);
	}
	
	// Hook / Unhook events
	void OnEnable() {
		// Events are hooked only when uiItem is assigned.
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
	
	// Button events
	void ButtonClick() {
		// Toggles on release unless activateOnPress is set, in which case ButtonDown toggles on
		// press instead.
		if (!activateOnPress) {
			ButtonToggle();
		}
	}
	void ButtonDown() {
		if (activateOnPress) {
			ButtonToggle();
		}
	}
	
	// Button Toggle
	void ButtonToggle() {
		IsOn = !IsOn;
	}
}

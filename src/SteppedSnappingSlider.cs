/*
 * Divides a snapping slider's 0 to 1 range into equal steps, one per state name. It raises
 * OnCurrentStateIndexChanged on every scroll and OnStateChanged when the slider commits a value.
 * If no slider is assigned or found on the same object, no events are hooked.
 */
using System;
using UnityEngine;

public class SteppedSnappingSlider : MonoBehaviour 
{
	public SnappingSlider snappingSlider;
	public string[] states;

	public event Action<SteppedSnappingSlider> OnStateChanged = delegate{};
	public event Action<SteppedSnappingSlider> OnCurrentStateIndexChanged = delegate{};

	int lastSelectedStateIndex;

	public string CurrentState {
		get {return states[lastSelectedStateIndex];}
	}

	public int CurrentStateIndex {
		get { return lastSelectedStateIndex; }
		// Raises the event on every assignment, even when the index stays the same.
		private set { lastSelectedStateIndex = value; OnCurrentStateIndexChanged(this); }
	}

	void Start () {
		if(snappingSlider == null){
			snappingSlider = GetComponent<SnappingSlider>();
		}

		if(snappingSlider != null){
			snappingSlider.scrollBar.OnScroll += HandleSnappingSliderscrollBarOnScroll;
			snappingSlider.OnValueChanged += HandleSnappingSliderOnValueChanged;
		}
	}

	void HandleSnappingSliderOnValueChanged (SnappingSlider obj)
	{
		OnStateChanged(this);
	}

	void HandleSnappingSliderscrollBarOnScroll (tk2dUIScrollbar obj)
	{
		CurrentStateIndex = determineCurrentStepIndex();
	}

	int determineCurrentStepIndex(){
		// With 5 states and a value of 0.6, 0.6 · 4 = 2.4 rounds to index 2.
		return Mathf.RoundToInt(snappingSlider.scrollBar.Value * (states.Length - 1) );
	}
}

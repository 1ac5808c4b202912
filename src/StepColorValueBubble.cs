/*
 * Colors the slider's value bubble by the stepped slider's current index.
 */
using UnityEngine;
/// <summary>
/// Change the bubbles color controlled by the stepped value slider.
/// </summary>
public class StepColorValueBubble : MonoBehaviour 
{
	public SteppedSnappingSlider steppedSnappingSlider;
	public SnappingSliderValueBubble snappingSliderValueBubble;
	public bool keepSettedAlpha;
	public Color[] colorsForStates;

	void Start () {
		steppedSnappingSlider.OnCurrentStateIndexChanged += HandleSteppedSnappingSliderOnCurrentStateIndexChanged;
	}

	void HandleSteppedSnappingSliderOnCurrentStateIndexChanged (SteppedSnappingSlider obj)
	{
		// Indices past the array are clamped to the last color. With 3 colors, index 4 uses color
		// 2.
		int index = obj.CurrentStateIndex > colorsForStates.Length - 1 ? colorsForStates.Length - 1 : obj.CurrentStateIndex;
		snappingSliderValueBubble.setColorForBubbles(colorsForStates[index], keepSettedAlpha);
	}
}

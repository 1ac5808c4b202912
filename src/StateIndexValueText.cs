/*
 * Shows the stepped slider's current index plus an offset, updated on each index change.
 */
using UnityEngine;

public class StateIndexValueText : MonoBehaviour 
{
	public tk2dTextMesh textMeshInstance;
	public SteppedSnappingSlider steppedSnappingSlider;
	public int addToValue = 1;

	void Start () {
		steppedSnappingSlider.OnCurrentStateIndexChanged += HandleSteppedSnappingSliderOnCurrentStateIndexChanged;
	}

	void HandleSteppedSnappingSliderOnCurrentStateIndexChanged (SteppedSnappingSlider obj)
	{
		// With the default offset of 1, index 0 is shown as "1".
		textMeshInstance.text = (addToValue+obj.CurrentStateIndex).ToString();
		textMeshInstance.Commit();
	}
}

/*
 * Shows exactly one of several objects, chosen by the stepped slider's current index. All the
 * others are deactivated, and only the first is shown at start.
 */
using UnityEngine;
/// <summary>
/// Deactivate all game objects apart the right one. 
/// controlled by Stepped Snapping Slider.
/// </summary>
public class ActivateGameObjectOnState : MonoBehaviour 
{
	public SteppedSnappingSlider steppedSnappingSlider;
	public GameObject[] representationObjects;

	void Start () {
		steppedSnappingSlider.OnCurrentStateIndexChanged += HandleSteppedSnappingSliderOnCurrentStateIndexChanged;
		deactivateAllRepObjectsBut(0);
	}

	void HandleSteppedSnappingSliderOnCurrentStateIndexChanged (SteppedSnappingSlider obj)
	{
		int index = obj.CurrentStateIndex;
		// Indices past the end are clamped to the last object. With 3 objects, index 5 shows
		// object 2.
		int reallIndex = (index) > representationObjects.Length - 1 ? representationObjects.Length -1 : index;
		deactivateAllRepObjectsBut(reallIndex);
	}

	void deactivateAllRepObjectsBut(int index){
		for (int i = 0; i < representationObjects.Length; i++) {
			bool status = false;
			if(i ==  index) status = true;
			// Null slots are skipped, so gaps in the array are allowed.
			if(representationObjects[i] != null) representationObjects[i].SetActive(status);
		}
	}
}

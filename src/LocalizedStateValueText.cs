/*
 * Shows the localized name of the stepped slider's current state, using the state string as both
 * key and fallback. When a list of indices is given, text appears only for those indices and is
 * cleared otherwise.
 */
using UnityEngine;

public class LocalizedStateValueText : MonoBehaviour {

	public SteppedSnappingSlider steppedSnappingSlider;
	public tk2dTextMesh textMesh;
	public int[] stateIndicesToShowText;

	void Start () {
		steppedSnappingSlider.OnCurrentStateIndexChanged += HandleSteppedSnappingSliderOnCurrentStateIndexChanged;
	}

	void HandleSteppedSnappingSliderOnCurrentStateIndexChanged (SteppedSnappingSlider obj)
	{
		int index = obj.CurrentStateIndex;
		// An empty list means the text is shown for every state.
		if(stateIndicesToShowText.Length == 0){
			textMesh.text = Localization.Instance.s(obj.states[index], obj.states[index]);
			textMesh.Commit();
		}else{
			foreach (int i in stateIndicesToShowText) {
				if(i == index) {
					textMesh.text = Localization.Instance.s(obj.states[index], obj.states[index]);
					textMesh.Commit();
					return;
				} 
			}

			// No listed index matched. With the list {0, 2} and index 1, the text is blanked.
			textMesh.text = string.Empty;
			textMesh.Commit();
		}
	}
}

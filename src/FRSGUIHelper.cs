using UnityEngine;

/// <summary>
/// This class contains utility methods to convert between slider values and applied values.
/// </summary>
public static class FRSGUIHelper
{
	public static float CalcFactorValueToApply(float min, float max, float val){
		var value = Mathf.Lerp(min, max, val);

		if(Mathf.Abs(value) > 0.05f) {
			return value;
		} 

		return 0;
	}

	public static float calcScrollbarValueToApply(float min, float max, float val){
		return Mathf.InverseLerp(min, max, val);
	}

	public static void overtakeSliderValue(SnappingSlider snapping, float val, object exceptFrom = null){
		if(exceptFrom == null || !exceptFrom.Equals(snapping)){
			snapping.setValueWithOutEvent(val);
		}
	}

}

/*
 * After each bubble move, maps the raw scrollbar position from 0 to 1 onto zeroValue to oneValue
 * and shows it as a whole percentage.
 */
using UnityEngine;

public class PercentageValueText : MonoBehaviour 
{
	public float oneValue = 100f;
	public float zeroValue;
	public tk2dTextMesh textMeshInstance;
	public SnappingSliderValueBubble valueBubble;

	void Start () {
		valueBubble.AfterBubbleMove += HandleValueBubbleAfterBubbleMove;
	}

	void HandleValueBubbleAfterBubbleMove (SnappingSliderValueBubble obj)
	{
		float percentage = valueBubble.getContinuousScrollBarValue();

		float content = Mathf.Lerp(zeroValue, oneValue, percentage);
		// The cast truncates, so 0.456 with the defaults gives 45.6 and shows "45 %".
		textMeshInstance.text = (int)content + " %";
		textMeshInstance.Commit();
	}
}

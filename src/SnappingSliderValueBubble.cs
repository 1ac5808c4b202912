/*
 * Moves a value bubble beside the slider thumb on every scroll and raises AfterBubbleMove. The
 * explanation graphic is shown while the thumb is held and hidden on release. The content is
 * hidden on release only when disableStateBubble is set.
 */
using System;
using UnityEngine;

public class SnappingSliderValueBubble : MonoBehaviour 
{
	public SnappingSlider snappingSlider;
	public tk2dSprite explanationBubbleGrafic;
	// This content will be displayed left or under the value bubble.
	public GameObject content;

	/// <summary>
	/// When set, the content is also hidden once the thumb is released.
	/// </summary>
	public bool disableStateBubble;

	public float explanationBubbleMarginX = 10f;
	/// <summary>
	/// Zero selects horizontal placement, using marginX. Any other value offsets the bubble
	/// vertically.
	/// </summary>
	public float explanationBubbleMarginY = 100f;

	Transform myTransform;

	/// <summary>
	/// Local position captured in Start, before any scroll moves the bubble.
	/// </summary>
	Vector3 idlePosition;

	public event Action<SnappingSliderValueBubble> AfterBubbleMove = delegate{};

	void Start() {
		setComponentReferences();
		idlePosition = myTransform.localPosition;
		registerEvents();
		activateStateBubble();
		// Hook for subclasses, run at the end of Start after the events are registered.
		afterAwake();
	}

	protected virtual void afterAwake(){}

	void setComponentReferences(){
		myTransform = transform;
	}

	void registerEvents(){
		snappingSlider.scrollBar.thumbBtn.OnDown += HandleThumbBtnDown;
		snappingSlider.scrollBar.thumbBtn.OnRelease += HandleThumbBtnReleased;
		snappingSlider.scrollBar.OnScroll += HandleSnappingSliderscrollBarOnScroll;
	}

	void HandleThumbBtnDown (){
		activateExplanationBubble();
	}

	void HandleThumbBtnReleased (){
		activateStateBubble();
	}

	void HandleSnappingSliderscrollBarOnScroll (tk2dUIScrollbar obj){
		positionBesidesKnob();
		modifyBubbleAndContent();
	}

	public void activateExplanationBubble(){
		explanationBubbleGrafic.gameObject.SetActive(true);
		content.SetActive(true);
	}

	public void activateStateBubble(){
		explanationBubbleGrafic.gameObject.SetActive(false);
		if(disableStateBubble){
			content.SetActive(false);
		}
	}

	void positionBesidesKnob(){
		Vector3 knobPos = snappingSlider.scrollBar.thumbTransform.position;
		Vector3 newPos = new Vector3(knobPos.x, knobPos.y, myTransform.position.z);
		
		// horizontal
		if(explanationBubbleMarginY == 0){
			// Shifts the bubble by half the graphic's width plus the margin, converted by this
			// object's world scale.
			newPos[0] += 
				( explanationBubbleGrafic.GetBounds().extents.x + explanationBubbleMarginX) * myTransform.lossyScale.x;
		}else { // vertical
			// With extents.y 20, margin 100 and scale 0.01, the bubble sits 1.2 units above the
			// thumb.
			newPos[1] += 
				( explanationBubbleGrafic.GetBounds().extents.y + explanationBubbleMarginY) * myTransform.lossyScale.y;
		}

		myTransform.position = newPos;
	}

	void positionStateBubble(){
		Go.to(myTransform, 0.1f, new GoTweenConfig().localPosition(
			      idlePosition, false).setEaseType(GoEaseType.ExpoOut));
	}

	public float getContinuousScrollBarValue(){
		// The raw scrollbar position from 0 to 1, not the slider's committed Value.
		return snappingSlider.scrollBar.Value;
	}

	/// <summary>
	/// Overrides must call base, or AfterBubbleMove is no longer raised.
	/// </summary>
	protected virtual void modifyBubbleAndContent(){
		AfterBubbleMove(this);
	}

	public void setColorForBubbles(Color c){
		setColorForBubbles(c, true);
	}

	public void setColorForBubbles(Color c, bool keepAlpha){
		var col = c;
		if(keepAlpha) {
			// Keeps the graphic's current alpha and replaces only the RGB.
			col.a = explanationBubbleGrafic.color.a;
		}
		explanationBubbleGrafic.color = col;
	}
}

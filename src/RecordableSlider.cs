/*
 * Records SnappingSlider value changes as "val" with a play delay of one second, and replays them
 * as an animated drag. On replay it presses the thumb, switches the optional bubble to its
 * explanation state, resets the scrollbar to 0 and tweens it over one second to the recorded
 * float. The completion handler restores the state bubble and releases the thumb.
 */
using UnityEngine;

public class RecordableSlider : RecordableUIElement {
	
	public SnappingSlider mySlider;
	private SnappingSliderValueBubble mySliderValueBubble;
	
	// Use this for initialization
	void Start () {
		mySlider=GetComponent<SnappingSlider>();
		mySliderValueBubble=GetComponentInChildren<SnappingSliderValueBubble>();
		registerEvents();
	}
	
	void registerEvents(){
		mySlider.OnValueChanged+=HandleMySliderOnValueChanged;
	}
	
	void HandleMySliderOnValueChanged (SnappingSlider obj)
	{
		recordAttribute("val",obj.Value,true,1,true);
	}

	protected override void doPlayAttributes ()
	{
		object val=getAttribute("val");
		if(val!=null){
			mySlider.thumBtnDown();
			if(mySliderValueBubble!=null) mySliderValueBubble.activateExplanationBubble();
			mySlider.scrollBar.Value=0;
			// The cast requires the stored value to be a boxed float, which is what recording and
			// file reading produce.
			Go.to(mySlider.scrollBar,1,new GoTweenConfig().setEaseType(GoEaseType.ExpoInOut).floatProp("Value",(float)val).onComplete(HandleHandleActiononComplete));
		}
	}

	void HandleHandleActiononComplete (AbstractGoTween obj)
	{
		if(mySliderValueBubble!=null) mySliderValueBubble.activateStateBubble();
		mySlider.thumbBtnRelease();
	}
}

/*
 * Takes its layout size from the thumb button's collider. It reads it in Awake, so the size is
 * ready before the layout's Start.
 */
using UnityEngine;

public class LayoutableSnappingSlider : ILayoutableElement 
{
	SnappingSlider mySlider;

	void Awake () {
		base.isUnscaled = false;
		if(mySlider == null){
			mySlider = GetComponent<SnappingSlider>();
		}
		size = mySlider.scrollBar.thumbBtn.GetComponent<BoxCollider>().size;
	}

}

/*
 * Takes its layout size from its sliced sprite's dimensions.
 */
using UnityEngine;

public class LayoutableSlicedSprite :  ILayoutableElement {
	void Awake () {
		base.size = GetComponent<tk2dSlicedSprite> ().dimensions;
	}
}

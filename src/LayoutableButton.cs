/*
 * Takes its layout size from the x and y of its box collider.
 */
using UnityEngine;

public class LayoutableButton : ILayoutableElement 
{
	void Awake () {
		base.isUnscaled = false;
		size = GetComponent<BoxCollider>().size;
	}
}

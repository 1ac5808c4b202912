/*
 * Arranges the active child components of this object in a row along one axis, and wraps to a new
 * row when a length limit is passed. Subclasses pick the axis, the direction and the sort order.
 * Start runs one layout pass. doLayout can be called again after children change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public abstract class AbstractLayout : MonoBehaviour 
{
	public int marginBetweenElements;
	public bool layoutChildrenAuto = true;

	/// <summary>
	/// -1 turns wrapping off. Any other value is the position along the axis past which the next
	/// element starts a new row.
	/// </summary>
	public float maxSize = -1f;

	/// <summary>
	/// Rebuilt from the active children on each pass when layoutChildrenAuto is set. Otherwise it
	/// must be filled from outside and be non-null, because doLayout copies it.
	/// </summary>
	public List<ILayoutableElement> elementsToLayout;

	void Start () {
		doLayout();
	}

	void getLayoutables(){
		if(layoutChildrenAuto){
			elementsToLayout = new List<ILayoutableElement>();
			foreach (Transform child in transform) {
				if(child.gameObject.activeSelf){
					var layoutable = child.GetComponent<ILayoutableElement>();
					if(layoutable != null){
						elementsToLayout.Add(layoutable);
					}
				}
			}
		}
	}

	public void doLayout(){
		getLayoutables();
		// The sort works on a copy, ordered by the elements' current positions, so the layout
		// keeps their existing order while the source list stays untouched.
		List<ILayoutableElement> newList = new List<ILayoutableElement>(elementsToLayout);
		newList.Sort(sortElements);
		var currPos = Vector2.zero;
		var vectorIndex = this.vectorIndex();

		newList.ForEach(delegate(ILayoutableElement elem) {
			var size = elem.getSize();

			// The check runs before an element is placed. With maxSize 100, margin 5 and widths of
			// 40, elements go to 0, 45 and 90, and the fourth wraps because 135 > 100.
			if(maxSize != -1f && currPos[vectorIndex] > maxSize){
				currPos[vectorIndex] = 0;
				currPos[vectorIndex == 0 ? 1 : 0] -= (vectorIndex == 1 ? size.x : size.y) + marginBetweenElements;
			}

			currPos[vectorIndex] += elem.extraMarginBefore * sign();

			elem.setPosition(currPos);

			// Advances past the element's size, its after-margin and the shared margin, in the
			// subclass's direction.
			currPos[vectorIndex] += (size[vectorIndex] + elem.extraMarginAfter + marginBetweenElements) * sign();
		});

		finishedLayout(currPos);
	}

	protected virtual void finishedLayout(Vector2 curPos){}

	protected abstract int sortElements(ILayoutableElement a, ILayoutableElement b);
	protected abstract int sign();
	protected abstract int vectorIndex();

	static int CompareLayoutablesByXPos(ILayoutableElement a, ILayoutableElement b) {
		var posA = a.getPosition();
		var posB = b.getPosition();
		return posA.x.CompareTo(posB.x);
	}
}

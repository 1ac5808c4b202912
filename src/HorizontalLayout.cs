/*
 * Lays elements out left to right along x, ordered by their current x position.
 */
using UnityEngine;

public class HorizontalLayout : AbstractLayout 
{
	static int CompareLayoutablesByXPos(ILayoutableElement a, ILayoutableElement b) {
		var posA = a.getPosition();
		var posB = b.getPosition();
		return posA.x.CompareTo(posB.x);
	}

	protected override int sortElements(ILayoutableElement a, ILayoutableElement b){
		return CompareLayoutablesByXPos(a, b);
	}

	protected override int sign () {
		return 1;
	}
	protected override int vectorIndex(){
		return 0;
	}
}

/*
 * Lays elements out top to bottom along negative y, ordered from the highest current y, and
 * records the approximate total height.
 */
using UnityEngine;

public class VerticalLayout : AbstractLayout 
{
	public float approxHeight {
		get;
		private set;
	}

	static int CompareLayoutablesByYPos(ILayoutableElement a, ILayoutableElement b) {
		var posA = a.getPosition();
		var posB = b.getPosition();
		return posB.y.CompareTo(posA.y);
	}

	protected override void finishedLayout (Vector2 curPos){
		// Includes the trailing margin. Two elements of height 30 with margin 5 end at -70, giving
		// 70.
		approxHeight = Mathf.Abs(curPos.y);
	}

	protected override int sortElements(ILayoutableElement a, ILayoutableElement b){
		return CompareLayoutablesByYPos(a, b);
	}

	protected override int sign () {
		return -1;
	}
	protected override int vectorIndex(){
		return 1;
	}
}

using UnityEngine;

public class HorizontalLayout : AbstractLayout 
{
	static int CompareLayoutablesByXPos(ILayoutableElement a, ILayoutableElement b) {
		var elemA = a.getPosition();
		var elemB = b.getPosition();
		return elemA.x.CompareTo(elemB.x);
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

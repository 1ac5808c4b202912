/*
 * Base component for elements placed by AbstractLayout, which reads their size and extra margins.
 * setPosition moves only x and y and keeps the current local z.
 */
using UnityEngine;

public class ILayoutableElement : MonoBehaviour 
{
	public Vector2 size;
	public float extraMarginBefore;
	public float extraMarginAfter;
	public bool isUnscaled = true;

	public virtual Vector2 getSize(){
		return size;
	}

	public virtual void setPosition(Vector2 pos){
		var temp = transform.localPosition;
		temp.x = pos.x;
		temp.y = pos.y;
		transform.localPosition = temp;
	}

	public virtual Vector2 getPosition(){
		return transform.localPosition;
	}
}

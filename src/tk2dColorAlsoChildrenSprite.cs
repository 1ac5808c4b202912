/*
 * Copies the colour of this object's own tk2d sprite, or of its text mesh if there is no sprite,
 * to every tk2d sprite and text mesh in its hierarchy, including itself, whenever that colour
 * changes. With onlyTransparency set, only the alpha is copied. It runs in edit mode too, so
 * children follow in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dColorAlsoChildrenSprite : MonoBehaviour {

	public bool onlyTransparency = false;
	
	void Start () {
		textInstance = GetComponent<tk2dTextMesh>();
		spriteInstance = GetComponent<tk2dBaseSprite>();
		// GetComponentsInChildren also returns this object's own components. The arrays are
		// captured once at Start, so components added later are not updated.
		textChildren = gameObject.GetComponentsInChildren<tk2dTextMesh>();
		spriteChildren = gameObject.GetComponentsInChildren<tk2dBaseSprite>();
	}
	
	private tk2dTextMesh[] textChildren;
	private tk2dBaseSprite[] spriteChildren;
	
	private tk2dBaseSprite spriteInstance;
	private tk2dTextMesh textInstance;
	
	private UnityEngine.Color lastColor;
	
	void UpdateColors(UnityEngine.Color color)
	{
		foreach(tk2dTextMesh mesh in textChildren)
		{
			Color newCol = mesh.color;
			// color2 only ever receives the alpha; in full-colour mode it keeps its own colour.
			Color newCol2 = mesh.color2;
			
			if(onlyTransparency)
			{
				newCol.a = color.a;
				newCol2.a = color.a;
			}else{
				newCol = color;
			}
			
			mesh.color = newCol;
			mesh.color2 = newCol2;
			mesh.Commit();
		}
		
		foreach(tk2dBaseSprite sprite in spriteChildren)
		{
			Color newCol = sprite.color;
			
			if(onlyTransparency)
			{
				newCol.a = color.a;
			}else{
				newCol = color;
			}
			
			sprite.color = newCol;
		}
	}
	
	Color referenceColor{
		get
		{
			if(spriteInstance!=null)
				return spriteInstance.color;
			
			return textInstance.color;
		}
	}
	
	void Update () {
		
		Color color = referenceColor;
		// Children are only updated on a change, which avoids committing every mesh each frame.
		if(lastColor!=color)
		{
			UpdateColors(color);
			lastColor = color;
		}
	}
}

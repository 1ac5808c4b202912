/*
 * Awake creates a child text mesh that copies this text mesh's font and layout, is offset by
 * displacement and is tinted with shadowColor. Update then copies the text across whenever it
 * changes.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dShadowedText : MonoBehaviour {

	public Color shadowColor;
	
	public Vector2 displacement;
	
	tk2dTextMesh shadowClone;
	
	tk2dTextMesh originalTextInstance;
	
	void Awake()
	{
		originalTextInstance = GetComponent<tk2dTextMesh>();
		
		shadowClone = new GameObject().AddComponent<tk2dTextMesh>();
		shadowClone.name = "Text Shadow";
	
		shadowClone.font = originalTextInstance.font;
		shadowClone.formatting  = originalTextInstance.formatting;
		
		shadowClone.wordWrapWidth = originalTextInstance.wordWrapWidth;
		shadowClone.anchor = originalTextInstance.anchor;
		
		shadowClone.Spacing = originalTextInstance.Spacing;
		shadowClone.LineSpacing = originalTextInstance.LineSpacing;
		shadowClone.kerning = originalTextInstance.kerning;
		
		shadowClone.scale = originalTextInstance.scale;
	
		// Parenting makes the shadow follow the text. Its local position is set afterwards, so the
		// displacement is relative to the text.
		shadowClone.transform.parent = originalTextInstance.transform;
		
		Vector3 localPos = Vector3.zero;
		localPos.x += displacement.x;
		localPos.y += displacement.y;
		// The shadow sits 0.01 further along local z, just behind the text for a camera looking
		// down +z.
		localPos.z += .01f;
		
		shadowClone.transform.localPosition = localPos;
		// Local scale is reset to one, and the world rotation is copied from the text.
		shadowClone.transform.localScale = Vector3.one;
		shadowClone.transform.rotation = originalTextInstance.transform.rotation;
		
		shadowClone.color = shadowColor;
		
		shadowClone.Commit();
	}
	
	private string lastText;
	
	void Update () {
		
		// lastText starts null, so the first Update always copies.
		if(!originalTextInstance.text.Equals(lastText))
		{
			// maxChars is copied before the text so the shadow has room for all the characters.
			shadowClone.maxChars = originalTextInstance.maxChars;
			shadowClone.text = originalTextInstance.text;
			shadowClone.Commit();
			
			lastText = originalTextInstance.text;
		}
	}
}

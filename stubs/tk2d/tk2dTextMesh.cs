// Stand-in for 2D Toolkit's tk2dTextMesh: keeps the text and its settings; nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white, color2 = Color.white;
	public int maxChars = 16;
	public Object font;
	public bool formatting, kerning;
	public int wordWrapWidth;
	public int anchor; // tk2d's TextAnchor value
	public float Spacing, LineSpacing;
	public Vector3 scale = Vector3.one;

	// Builds the mesh in tk2d; there is no mesh here.
	public void Commit() {
	}
}

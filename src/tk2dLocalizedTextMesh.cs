/*
 * On its first Update, sets the text mesh to the string Localization returns for localizationKey,
 * passing defaultString along, and then removes itself.
 */
using UnityEngine;


[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dLocalizedTextMesh : MonoBehaviour {
	public string localizationKey = "keyname";
	public string defaultString = "default";
	
	void Update () {
		var textMesh = GetComponent<tk2dTextMesh>();
		textMesh.text = Localization.Instance.getString(localizationKey,defaultString);
		// maxChars is only ever raised, so the text is never truncated.
		textMesh.maxChars = Mathf.Max(textMesh.text.Length,textMesh.maxChars);
		textMesh.Commit();	
		Destroy(this);
	}
}

/*
 * Shows short text hints that fade out, and draws attention to registered objects by id. Objects
 * carrying the marker component get a message; all other objects get a scale pulse. One instance
 * is found lazily and shared through getInstance.
 */
using UnityEngine;

public class HintGUI : MonoBehaviour 
{
	public GameObject[] hintObjects;
	/// <summary>
	/// Parallel to hintObjects: entry i names object i, and several entries may share an id.
	/// </summary>
	public string[] hintObjectIDs;
	
	tk2dTextMesh myText;
	
	private static HintGUI _instance;
	
	void Start () {
		myText = GetComponent<tk2dTextMesh>();
	}

	public void showTextHint(string text, float seconds = 4f){
		if(myText){
			myText.text = text;
			var origColor = myText.color;
			origColor.a = 1;
			myText.color = origColor;
			Color newColor = origColor;
			newColor.a = 0;
			Go.killAllTweensWithTarget(this);
			// The tween drives the textColor property by name, down to alpha 0 over the given
			// seconds. Killing earlier tweens first makes a new hint restart the fade instead of
			// competing with an older one.
			Go.to(this, seconds, new GoTweenConfig().colorProp("textColor", newColor, false).setEaseType(GoEaseType.Linear));
		}
	}

	public void showObjectHints(string id){
		for (int i = 0; i < hintObjectIDs.Length; i++) {
			if(hintObjectIDs[i].Equals(id)){
				showObjectHint(hintObjects[i]);
			}
		}
	}

	void showObjectHint(GameObject obj){
		HintObjectInGUI hint = obj.GetComponent<HintObjectInGUI>();
		if(hint != null){
			hint.SendMessage("hintObjectInGUI", SendMessageOptions.DontRequireReceiver);
		}else {
			Go.to(obj.transform, 0.5f, new GoTweenConfig().setEaseType(GoEaseType.SineInOut).scale(new Vector3(0.2f, 0.2f, 0), true));
			Go.to(obj.transform, 0.5f, new GoTweenConfig().setDelay(1f).setEaseType(GoEaseType.SineInOut).scale(new Vector3(-0.2f, -0.2f, 0), true));
		}
	}

	public Color textColor {
		get {
			return myText.color;
		}
		// Committing here is what makes each tween step visible on the mesh.
		set {
			myText.color = value;
			myText.Commit();
		}
	}

	public static HintGUI getInstance() {
		// Cached after the first scene lookup. It can stay null if no HintGUI exists.
		if( _instance == null)
			_instance = FindObjectOfType(typeof(HintGUI)) as HintGUI;
		return _instance;
	}
}

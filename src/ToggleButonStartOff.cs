using UnityEngine;

public class ToggleButonStartOff : tk2dUIToggleButton {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

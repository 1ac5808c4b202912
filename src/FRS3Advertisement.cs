/*
 * Opens a store page when the button is clicked, and pulses its own scale between 0.9 and 1.0 each
 * frame.
 */
using UnityEngine;

public class FRS3Advertisement : MonoBehaviour 
{
	public tk2dUIItem button;

	void Start(){
		button.OnClick += delegate {
			Application.OpenURL("market://details?id=com.syrolin.frs3");
		};
	}

	void Update () {
		transform.localScale = Vector3.one * (0.9f + Mathf.Abs(Mathf.Sin(Time.time)* 0.1f));
	}
}

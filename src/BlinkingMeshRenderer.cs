using UnityEngine;

public class BlinkingMeshRenderer : MonoBehaviour 
{
	public float blinksPerSecond = 1F;
	public bool isActive;

	Renderer myRenderer;
	float lastBlink = -1f;

	// Use this for initialization
	void Start () {
		myRenderer = renderer;
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive && (Time.realtimeSinceStartup - lastBlink > 1f/ blinksPerSecond)){
			myRenderer.enabled = !myRenderer.enabled;
			lastBlink = Time.realtimeSinceStartup;
		}
	}
}

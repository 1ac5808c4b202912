/*
 * Pulses a tk2d sprite's alpha through repeating fade-in and fade-out phases. Each new fade-in
 * picks the next color in colorsToUse and a fresh peak alpha. The scale also wobbles continuously.
 * Start randomizes the scale, the phase length and the starting color, and Update drives both
 * effects every frame.
 */
using UnityEngine;

public class LightEffect : MonoBehaviour {

	public float offset;
	
	public Color[] colorsToUse =
		new Color[]{Color.white,Color.red,Color.green,Color.blue,Color.yellow};
	
	public float timeToFadeOneWay = 1;
	
	private int currentColor = 0;
	private float currentColorStartedTime = -1000;
	private tk2dSprite mySprite;
	private Transform myTransform;
	private Vector3 initialScale;
	
	public float targetAlpha = 0.1f;
	private Color targetColor;
	private float currentTargetAlpha;
	
	private bool fadeIn = true;
	
	void Start () {
		mySprite = GetComponent<tk2dSprite>();
		Color c = mySprite.color;
		c.a = 0;
		mySprite.color = c;
		myTransform = transform;
		
		Vector3 ownScale = new Vector3(Random.Range(1f, 2.5f),Random.Range(1f, 2.5f),1f);
		myTransform.localScale = ownScale;
		initialScale =  ownScale;
		timeToFadeOneWay = Random.Range(1f,2f);
		
		currentColor = Random.Range(0,colorsToUse.Length);
		// A negative start time shifts the first phase by offset seconds. currentTargetAlpha is
		// still 0 until the second phase change, so the sprite stays invisible until then.
		currentColorStartedTime = -offset;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		float t = (Time.time - currentColorStartedTime) / timeToFadeOneWay;
		// When a one-way fade finishes, the timer restarts and the direction flips. Only a fade-in
		// picks a new peak (0.5 to 2 times targetAlpha) and advances the color.
		if(t >= 1) {
			currentColorStartedTime = Time.time;
			
			fadeIn = !fadeIn;
			
			if(fadeIn) {
				currentTargetAlpha = targetAlpha * Random.Range(0.5f,2f);
				updateCurrentColor();
				targetColor = colorsToUse[currentColor];
			}
			t = 0;
		}
		
		Color c = targetColor;
		// A fade-in lerps alpha from 0 to the peak and a fade-out from the peak to 0, using the
		// color chosen at the last fade-in.
		c.a = Mathf.Lerp((fadeIn) ? 0 : currentTargetAlpha,(fadeIn) ? currentTargetAlpha : 0,t);
		mySprite.color = c;
		
		// |sin(cos x)| stays within 0 to about 0.84, so the scale factor runs from 0.5 to roughly
		// 1.34 times initialScale.
		Vector3 scale = initialScale * (Mathf.Abs(Mathf.Sin(Mathf.Cos(Time.time + offset))) + 0.5f);
		myTransform.localScale = scale;
	}


	private int nextColorIndex(int current) {
		// Wraps around: with the five default colors, index 4 goes back to 0.
		return ((current == colorsToUse.Length -1) ? 0 : ++current);
	}

	private void updateCurrentColor() {
		currentColor = nextColorIndex(currentColor);
	}
}

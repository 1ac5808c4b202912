/*
 * Fades a Light's colour smoothly around the colors array in a loop, taking timeForChangeInSeconds
 * for each step.
 */
using UnityEngine;

public class LightColorFade : MonoBehaviour {
	public Color[] colors;
	
	public bool pause = false;
	
	public float timeForChangeInSeconds = 1;
	private float nextChange;
	/// <summary>
	/// Starts at -1 and nextChange starts at 0, so the first Update moves to colour 0 and begins
	/// fading toward colour 1.
	/// </summary>
	private int currentColor = -1;
	
	 public void chooseColor(int color) {
		light.color = colors[color];
	}
	
	void nextColor(){
		currentColor++; 
		if (currentColor == colors.Length) {
			currentColor = 0;
		}
	}
	
	void Update () {
		if (!pause) {
			if ( nextChange <= 0 ) {			
				nextColor();
				nextChange = timeForChangeInSeconds;
			}
		
			// The blend fraction rises from 0 to 1 as nextChange counts down; with 1 second per
			// step and 0.25 seconds left, the result is 75 % toward the next colour.
			light.color = Color.Lerp(colors[currentColor], colors[estimateNextColor()], (timeForChangeInSeconds - nextChange) / timeForChangeInSeconds);

			nextChange -= Time.deltaTime;
		}
	}
	
	int estimateNextColor() {
		if (currentColor + 1 == colors.Length) {
			return 0;
		}
		
		return currentColor + 1;
	}
}

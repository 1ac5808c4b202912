/*
 * Drives a set of spotlights in one of three modes: a soft or hard colour cycle through a fixed
 * palette, a single fixed colour, or a strobe that lights one spot at a time. Update runs the
 * cycle or the strobe unless pause is set. chooseColor, activateFading and the strobeMode setter
 * switch between the modes. nextChange serves as the countdown for both the colour cycle and the
 * strobe.
 */
using UnityEngine;

public class LightController : MonoBehaviour {
	public Light[] spots;
	public bool pause = false;
	public bool hardFading;
	
	private bool _strobeMode;
	public bool strobeMode{
		get {
			return _strobeMode;                                          				
		}
		set {
			// Leaving strobe mode switches every spot back on; entering it unpauses and zeroes the
			// countdown, so the next Update moves to the next spot at once.
			_strobeMode = value;
			
			if (!_strobeMode) {
				enableLights();
			}
			else {
				nextChange = 0;
				pause = false;	
			}
				
		}
	}
	
	/// <summary>
	/// White first, then white blended 70 % toward red, green, blue and yellow; chooseColor picks
	/// from this palette by index 0 to 4.
	/// </summary>
	private Color[] colors = new Color[] { Color.white, 
			Color.Lerp(Color.white, Color.red, 0.7f), 
			Color.Lerp(Color.white, Color.green, 0.7f),
			Color.Lerp(Color.white, Color.blue, 0.7f),
			Color.Lerp(Color.white, Color.yellow, 0.7f)
	};	
	
	public float timeForChangeInSeconds = 1;
	public float timeForStrobeChangeInSeconds = 0.1f;
	
	private int currentStrobeLight;
	private float nextChange;
	private int currentColor = -1;
	
	void Awake() {
		// Selects colour 0 and sets a short first countdown, so the first cycle step comes after
		// timeForStrobeChangeInSeconds rather than a full colour period.
		nextColor();
		nextChange = timeForStrobeChangeInSeconds;
	}
	
	 public void chooseColor(int color) {
		// Leaving strobe mode switches every spot back on.
		strobeMode = false;
		
		// Indices past the palette leave the colour unchanged, but the spots are still switched
		// on. This does not set pause, so a running cycle overwrites the chosen colour on the next
		// Update.
		if (colors.Length > color) {
			currentColor = color;
			setColor(colors[color]);
		}
	}
	
	void nextColor(){
		currentColor++; 
		if (currentColor == colors.Length) {
			currentColor = 0;
		}
	}
	
	public int getCurrentColor() {
		return currentColor;
	}
	
	public Color getColor() {
		// Reads only the first spot, which works because setColor always gives every spot the same
		// colour.
		return spots[0].color;
	}
	
	void Update () {
		if (!pause) {
			
			if (!strobeMode) {
				if ( nextChange <= 0 ) {			
					nextColor();
					nextChange = timeForChangeInSeconds;
				}
			
				if (!hardFading)
					setColor(Color.Lerp(colors[currentColor], colors[estimateNextColor()], (timeForChangeInSeconds - nextChange) / timeForChangeInSeconds));
				else 
					setColor(colors[currentColor]);					

				// With hardFading the countdown runs at half speed, so each colour is held for
				// twice timeForChangeInSeconds, for example 2 seconds with the default 1.
				nextChange -= Time.deltaTime * (hardFading ? 0.5f : 1);
			}
			else {
				// All spots go dark every frame and only the current one is lit again, so exactly
				// one white spot is on at any time.
				setColor(Color.white);		
				disableLights();
				
				if (nextChange <= 0 ) {			
					nextLight();
					nextChange = timeForStrobeChangeInSeconds;
				}
				enableLight(currentStrobeLight);
				
				nextChange -= Time.deltaTime;
			}
		}
	}
	
	void nextLight() {
		currentStrobeLight++;
		if (currentStrobeLight >= spots.Length) {
			currentStrobeLight = 0;
		}
	}
	
	private void enableLight(int i) {
		spots[i].enabled = true;
	}
	
	public void disableLights() {
		foreach(Light l in spots) {
			l.enabled = false;
		}
	}
	
	private void enableLights() {
		foreach(Light l in spots) {
			l.enabled = true;
		}
		
	}
	
	private void setColor(Color c) {
		foreach(Light l in spots) {
			l.color = c;
		}
	}
	
	int estimateNextColor() {
		if (currentColor + 1 == colors.Length) {
			return 0;
		}
		
		return currentColor + 1;
	}
	
	public void activateFading(bool hard ) {
		strobeMode = false;
		pause = false;
		hardFading = hard;
	}
}

using UnityEngine;

/// <summary>
/// Blinks the attached light by flipping it on and off at a fixed interval.
/// </summary>
public class StrobeLight : MonoBehaviour {
	public float frequenzy = 10;
	
	private float nextSwitch;
	
	void Update () {
		if (nextSwitch <= 0) {
			light.enabled = ! light.enabled;
			// Each flip waits 2 / frequenzy seconds; 10 gives a flip every 0.2 seconds.
			nextSwitch =  1.0f / (frequenzy / 2);
		}
		
		nextSwitch -= Time.deltaTime;
	}
}

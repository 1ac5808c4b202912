/*
 * Bobs each pole up and down around its starting local position with a sine wave whose height
 * follows the engine's speed factor, so the poles rest when the motor stops. Start records the
 * positions and Update offsets from them every frame.
 */
using UnityEngine;

public class MoveStangenUpAndDown : MonoBehaviour {
	public Transform[] stangen;
	Vector3[] initalPositions;
	public ParkableMotorController relativeEngine;
	public float distance = 0.2f;
	public float speed = 6f;
	
	void Start () {
		initalPositions = new Vector3[stangen.Length];
		for(int i = 0; i < initalPositions.Length; i++){
			initalPositions[i] = stangen[i].localPosition;
		}
	}

	void Update () {
		for(int i = 0; i < stangen.Length; i++){
			Transform current = stangen[i];
			// (i + 1) × 100 gives each pole its own phase; amplitude is distance × factor, e.g.
			// 0.2 × 0.5 moves ±0.1.
			current.localPosition = initalPositions[i] +  Vector3.up * Mathf.Sin(Time.time * speed +(i+1)*100) * distance *relativeEngine.getSpeedFactor(false);
		}
	}
}

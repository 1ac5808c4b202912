/*
 * Each frame copies the light controller's colour onto the material and gives it a computed alpha.
 */
using UnityEngine;

public class AdjustMaterialToSetLight : MonoBehaviour {

	public DayNight dayNight;
	public LightController lightController;
	public Material mat;

	void Update(){
		Color c = lightController.getColor ();
		// Alpha is 0.176 at val 0, 0.088 at val 0.5 and zero at val 1, because Mathf.Lerp clamps
		// t; it is zero whenever the first spot is disabled.
		c.a = lightController.spots [0].enabled ? Mathf.Lerp (0.176f, 0.0f, dayNight.val) : 0.0f;
		mat.color = c;
	}

}

/*
 * Moves val toward moveToVal at one unit per second, and drives the skybox blend and the grey
 * ambient light from it.
 */
using UnityEngine;

public class DayNight : MonoBehaviour {

	public float val = 0.0f;
	public float moveToVal = 0.0f;
	public Material skyboxMat;

	void Update(){
		if(val > moveToVal){
			val -= Time.deltaTime;
			// Clamps so that val lands exactly on the target instead of overshooting it.
			if(val < moveToVal)
				val = moveToVal;
		} else if(val < moveToVal){
			val += Time.deltaTime;
			if(val > moveToVal)
				val = moveToVal;
		}
		
		this.skyboxMat.SetFloat("_Blend", val);
		RenderSettings.ambientLight = new Color(val, val, val, 1f);
	}
	
}

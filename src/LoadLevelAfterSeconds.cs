/*
 * Loads a named scene a set number of seconds after start, unless manualLoad is set, in which case
 * only a call to loadImmediate loads it.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelAfterSeconds : MonoBehaviour {


	public bool manualLoad = false;
	public float seconds = 0.2f;
	public string sceneName = "MainMenu";

	// Use this for initialization
	void Start () {
		StartCoroutine(startLoading());
	}

	IEnumerator startLoading()
	{
		yield return new WaitForSeconds(seconds);

		if(!manualLoad)
		{
			loadImmediate();
		}
	}

	public void loadImmediate()
	{
		Application.LoadLevel(sceneName);
	}

}

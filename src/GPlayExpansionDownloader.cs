using UnityEngine;
using System.Collections;

/// <summary>
/// Makes sure the Android main expansion file is present before loading the InitialLoading scene.
/// If external storage is unavailable it stops. If the main OBB is already present it loads the
/// scene at once. Otherwise it starts the download and polls every half second until the file
/// appears. It then opens the file through a file URI with the WWW cache loader and loads the scene
/// only if that succeeds.
/// </summary>
public class GPlayExpansionDownloader : MonoBehaviour {
	private LoadLevelAfterSeconds levelLoader;
	private string expPath;
	private bool downloadStarted = false;
	
	void Start () {
		// Looked up here; Start never uses it directly.
		levelLoader = FindObjectOfType(typeof(LoadLevelAfterSeconds)) as LoadLevelAfterSeconds;
		
		tryStartingDownload();
	}
	
	void loadNextLevel() {
		Application.LoadLevel("InitialLoading");
	}
	
	void tryStartingDownload() {
		
		
		expPath = GooglePlayDownloader.GetExpansionFilePath();

		if (expPath == null)
        {
            // No download is attempted and no scene is loaded, so the app stays on this screen.
            setStatusText("Error: External storage is not available!");
		} else {
			
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
			
			// Only the main OBB decides whether a download is needed.
			if (mainPath == null)
			{
				Debug.Log("Starting download of OBB expansion file");
				GooglePlayDownloader.FetchOBB();
				setStatusText("Starting download of OBB expansion file ...");
				
				StartCoroutine(checkStatus());
			} else {
				
				loadNextLevel();
			}
		}
	}
	
	void killAutoLevelLoad() {
		levelLoader.manualLoad = true;
	}
	
	IEnumerator checkStatus() {
		string mainPath;
		do {
			// Waits before the first check as well, so at least half a second passes after
			// FetchOBB.
			yield return new WaitForSeconds(0.5f);
			
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			
			Debug.Log ("OBB still not there...");
		} while (mainPath == null);
		
		// downloadStarted stops a second run of this coroutine from loading the file again; that
		// run goes straight to the scene instead.
		if (! downloadStarted) {
			downloadStarted = true;
			
			string uri = "file://" + mainPath;
			
			// Version 0 is passed to the cache loader together with the local OBB path.
			WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
			
			yield return www;
			
			if (www.error == null)
			{
				
				Debug.Log ("OBB download finished");
				setStatusText("Finished downloading!");
				
				loadNextLevel();
				
			}
			else
			{
				
				// On error the scene is not loaded.
				setStatusText("Error:\n" + www.error);
				
			}
		} else {
			loadNextLevel();
		}
	}
	
	void setStatusText(string text) {
		tk2dTextMesh statusText = GetComponent<tk2dTextMesh>();
		if (statusText) {
			statusText.text = text;
			statusText.Commit();
		}
	}
}

/*
 * Loads a map scene, loading a shared main-assets scene first on the first request only, and
 * reports completion by SendMessage. LoadScene caches the map name and callback, then runs
 * LoadSceneInstantly for the assets scene with Load2ndScene as its callback on this object.
 * Load2ndScene starts the map load with the callback aimed at the GameManager object.
 * LoadSceneFinished, called from outside, fires the cached callback if the last load started.
 */
using System.Collections;
using UnityEngine;

public class AssetBundleSceneLoader : MonoBehaviour
{
	private bool mainAssetsLoaded;

	private string sceneFileNameToLoad;
	private bool loadedScene;

	public AsyncOperation async;

	private string cachedSceneFileName;
	private string cachedMethodName;

	public static AssetBundleSceneLoader thisInstance;
	
	private string currentCachedMethodName;
	private GameObject currentCachedGameObject;

	public void Start() {
		thisInstance = this;
	}

	public void LoadScene(string passedSceneFileName, string passedMethodName) {
		cachedSceneFileName = passedSceneFileName;
		cachedMethodName = passedMethodName;
		
		GameSoundManager.PlaySong("LoadingMap", GameManager.musicVolume);

		sceneFileNameToLoad = passedSceneFileName;

		if(!mainAssetsLoaded) {
			GameManagerMenu.thisInstance.processingMessage = "LOADING MAIN ASSETS";
			
			// The flag is set before loading begins, so any later call goes straight to the map
			// even while this load is still running.
			mainAssetsLoaded = true;
			loadedScene = false;

			if (QualityManager.es3DesktopEnabled) {
				StartCoroutine(LoadSceneInstantly("MainAssets_Deferred", "Load2ndScene", gameObject));
			}
			else {
				StartCoroutine(LoadSceneInstantly("MainAssets", "Load2ndScene", gameObject));
			}
		}
		else {
			Load2ndScene();
		}
	}

	private void Load2ndScene() {
		GameManagerMenu.thisInstance.processingMessage = "LOADING MAP";

		loadedScene = false;

		StartCoroutine(LoadSceneInstantly(cachedSceneFileName, cachedMethodName, GameManager.instance.gameObject));
	}

	private IEnumerator LoadSceneInstantly(string passedSceneFileName, string passedMethodName, GameObject passedGameObject) {
		yield return new WaitForFixedUpdate();
		yield return new WaitForSeconds(0.1f);
		
		currentCachedMethodName = passedMethodName;
		currentCachedGameObject = passedGameObject;

		try {
			GameManagerMenu.thisInstance.showProcessingMessageProgress = true;
			
			// Both branches load the same scene. The editor case only changes the progress
			// message.
			if (passedMethodName == "EditorLoaded") {
				GameManagerMenu.thisInstance.processingMessage = "LOADING MAP EDITOR";
				
				async = Application.LoadLevelAsync(passedSceneFileName);
			}
			else {
				async = Application.LoadLevelAsync(passedSceneFileName);
			}

			loadedScene = true;
		}
		catch {
			loadedScene = false;
			GameManager.instance.SendMessage("ForceDisconnect");
		}
	}

	public void LoadSceneFinished() {
		GameManagerMenu.thisInstance.showProcessingMessageProgress = false;

		if (loadedScene) {
			currentCachedGameObject.SendMessage(currentCachedMethodName);
		}
	}
}

/*
 * Shows a loading picture with its animation playing, starts loading the scene named by
 * GlobalVariables.loadLevelAsync in the background with activation held, and polls every 0.01
 * seconds until the load is ready, then lets Unity switch scenes. Outside two menu scenes the
 * picture is scaled up slightly, and more on cameras narrower than 1.7.
 */
using System.Collections;
using UnityEngine;

public class LoadSceneScript : MonoBehaviour {

	private static string loadingScreenScene = string.Empty;
	private GameObject pictureScreen;
	private tk2dSpriteAnimator load1;
	private AsyncOperation async = null;
	
	void Start () {
		pictureScreen = transform.FindChild("PictureScreen").gameObject;
		load1 = pictureScreen.transform.FindChild("Load").GetComponent<tk2dSpriteAnimator>();
		if(Application.loadedLevelName != "MissionsMenu" && Application.loadedLevelName != "MainScene") {
			if(GetComponentInParent<Camera>().aspect >= 1.7f) {
				pictureScreen.transform.localScale = new Vector2(1.001f, 1.001f);
			}
			else {
				pictureScreen.transform.localScale = new Vector2(1.05f, 1.05f);
			}
		}
		pictureScreen.SetActive(true);
		load1.Play();
		async = Application.LoadLevelAsync(GlobalVariables.loadLevelAsync);
		async.allowSceneActivation = false;
		StartCoroutine("ShowNewScene");
	}

	void Update () {
	}

	IEnumerator ShowNewScene() {
		yield return new WaitForSeconds(.01f);
		// Unity holds progress at 0.9 while scene activation is off, so reaching it means loading
		// has finished.
		if(async.progress == 0.9f) {
			async.allowSceneActivation = true;
		}
		else {
			StartCoroutine("ShowNewScene");
		}
	}

	public AsyncOperation GetAsync() {
		return async;
	}
}

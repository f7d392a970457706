/*
 * Runs the transition between scenes: on the LoadingScreen scene Start loads the next scene at
 * once, and elsewhere SetInfoScreen starts a load when asked. Both paths start
 * Application.LoadLevelAsync with activation held, then poll from a coroutine every 0.01 seconds.
 * The picture path switches scenes as soon as loading finishes. The info-screen path shows a
 * random tip for the current zone, then reveals an animated continue button, and does not allow
 * activation itself.
 */
using System.Collections;
using UnityEngine;

public class LoadingScript : MonoBehaviour {

	/// <summary>
	/// Set nowhere; on the LoadingScreen scene Start loads GlobalVariables.loadLevelAsync, as
	/// LoadSceneScript does.
	/// </summary>
	private static string loadingScreenScene = string.Empty;
	private GameObject pictureScreen;
	private tk2dSpriteAnimator load1;
	private GameObject infoScreen;
	private GameObject[] info;
	private tk2dSprite continueButton;
	private tk2dSprite continueSprite;
	private tk2dSpriteAnimator load2;
	private AsyncOperation async = null;
	
	void Start () {
		pictureScreen = transform.FindChild("PictureScreen").gameObject;
		load1 = pictureScreen.transform.FindChild("Load").GetComponent<tk2dSpriteAnimator>();
		// InfoScreen is optional, but the tip branch of SetInfoScreen needs it; without it,
		// infoScreen, continueButton, continueSprite and load2 stay null.
		if(transform.FindChild("InfoScreen") != null) {
			infoScreen = transform.FindChild("InfoScreen").gameObject;
			continueButton = infoScreen.transform.FindChild("Anchor").FindChild("ContinueButton").GetComponent<tk2dSprite>();
			// The collider stays off until ShowSkipButton sees the load finish, so the button
			// cannot be pressed early; the sprite starts at zero scale so ContinueButtonEffect can
			// grow it.
			continueButton.GetComponent<Collider2D>().enabled = false; 
			continueSprite = infoScreen.transform.FindChild("Anchor").FindChild("ContinueSprite").GetComponent<tk2dSprite>();
			continueSprite.transform.localScale = new Vector3(0f, 0f, 1f);
			continueSprite.enabled = false;
			load2 = infoScreen.transform.FindChild("Anchor").FindChild("Load").GetComponent<tk2dSpriteAnimator>();
		}
		if(Application.loadedLevelName == "LoadingScreen") {
			// Frees assets and memory left from the previous scene before the next load begins.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			pictureScreen.SetActive(true);
			load1.Play();

			async = Application.LoadLevelAsync(GlobalVariables.loadLevelAsync);
			
			async.allowSceneActivation = false;
			
			StartCoroutine("ShowNewScene");
		}
	}

	void Update () {
	}

	void SetInfoScreen(string scene) {
		// Menu targets, or leaving the missions menu, get the plain picture screen instead of a
		// tip.
		if(Application.loadedLevelName == "MissionsMenu" || scene == "MissionsMenu" || scene == "MainScene") {
			pictureScreen.SetActive(true);
			load1.Play();
			async = Application.LoadLevelAsync(scene);
			async.allowSceneActivation = false;
			StartCoroutine("ShowNewScene");
		}
		else {
			// The info screen is activated first because FindGameObjectsWithTag returns only
			// active objects; every tagged tip is then hidden so that only the chosen one shows.
			infoScreen.SetActive(true);
			info = GameObject.FindGameObjectsWithTag("InfoScreen");
			foreach(GameObject go in info) {
				go.SetActive(false);
			}
			int[] zoneTips;
			// Each zone lists the indexes into info that may be shown; for zone 3, n = 4 picks
			// zoneTips[4] = 5, so info[5] is shown.
			switch(GlobalVariables.Zone) {
			case 2:
				zoneTips = new int[] {0,1,2,3,4,5,9};
				break;
			case 3:
				zoneTips = new int[] {0,1,2,3,5,6,7};
				break;
			case 5:
				zoneTips = new int[] {0,1,2,3,5,8};
				break;
			default:
				zoneTips = new int[] {0,1,2,3,4,5};
				break;				
			}
			// The int overload excludes the maximum, so n is a valid index into zoneTips.
			int n = Random.Range(0, zoneTips.Length);
			info[zoneTips[n]].SetActive(true);
			Localization.LocalizableText();
			GameControl.ChangeButtons();
			load2.Play();
			async = Application.LoadLevelAsync(scene);
			async.allowSceneActivation = false;
			StartCoroutine("ShowSkipButton");
		}
	}

	IEnumerator ShowSkipButton() {
		yield return new WaitForSeconds(.01f);
		// Same 0.9 check as ShowNewScene, but here it only enables the continue button's collider
		// and starts the button animation.
		if(async.progress == 0.9f) {
			continueButton.GetComponent<Collider2D>().enabled = true; 
			StartCoroutine("ContinueButtonEffect");
		}
		else {
			StartCoroutine("ShowSkipButton");
		}
	}

	IEnumerator ShowNewScene() {
		yield return new WaitForSeconds(.01f);
		if(async.progress == 0.9f) {
			async.allowSceneActivation = true;
		}
		else {
			StartCoroutine("ShowNewScene");
		}
	}

	IEnumerator ContinueButtonEffect() {
		// alpha is on a 0 to 255 scale and shared by both loops. The first loop subtracts 25.5, a
		// tenth of 255, per 0.1 scale step, so load2 shrinks and fades together. The second adds
		// 10.2, a twenty-fifth of 255, over the roughly 25 steps up to 0.25 scale.
		float alpha = 255;
		float scale;
		for(scale = 1f; scale >= 0; scale -= .1f) {
			yield return new WaitForSeconds(0.025f);
			load2.transform.localScale = new Vector3(scale, scale, 1f);
			load2.Sprite.color = new Color(1f, 1f, 1f, alpha/255f);
			alpha -= 25.5f;
		}
		load2.gameObject.SetActive(false);
		continueSprite.enabled = true; 
		for(scale = 0; scale < 0.25f; scale += .01f) {
			yield return new WaitForSeconds(0.01f);
			continueSprite.transform.localScale = new Vector3(scale, scale, 1f);
			continueSprite.color = new Color(1f, 1f, 1f, alpha/255f);
			alpha += 10.2f;
		}
		yield return new WaitForSeconds(0.01f);
		// ContinueButtonEffect2 then pulses the sprite between 0.25 and 0.2 scale, restarting
		// itself with no end.
		StartCoroutine("ContinueButtonEffect2");
	}

	IEnumerator ContinueButtonEffect2() {
		for(float scale = 0.25f; scale >= 0.2f; scale -= .01f) {
			yield return new WaitForSeconds(0.05f);
			continueSprite.transform.localScale = new Vector3(scale, scale, 1f);
		}
		for(float scale = 0.2f; scale < 0.25f; scale += .01f) {
			yield return new WaitForSeconds(0.05f);
			continueSprite.transform.localScale = new Vector3(scale, scale, 1f);
		}
		yield return new WaitForSeconds(0.01f);
		StartCoroutine("ContinueButtonEffect2");
	}

	public AsyncOperation GetAsync() {
		return async;
	}
}

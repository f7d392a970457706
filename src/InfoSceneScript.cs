/*
 * Shows a loading screen with one tip while the next scene loads in the background. Start hides
 * the continue button and calls SetInfoScreen, which picks the tip, starts the async load with
 * activation held and begins polling. Once the load is ready, the continue button is enabled and
 * animated. ShowNewScene lets the held scene activate, and GetAsync gives the operation to other
 * scripts.
 */
using UnityEngine;
using System.Collections;

public class InfoSceneScript : MonoBehaviour {

	static string loadingScreenScene = string.Empty;
	GameObject pictureScreen;
	tk2dSpriteAnimator load1;
	GameObject infoScreen;
	GameObject[] info;
	tk2dSprite continueButton;
	tk2dSprite continueSprite;
	tk2dSpriteAnimator load2;
	AsyncOperation async;

	// Use this for initialization
	void Start(){
		//Adquire info screens
		infoScreen = transform.FindChild("InfoScreen").gameObject;
		continueButton =  infoScreen.transform.FindChild("Anchor").FindChild("ContinueButton").GetComponent<tk2dSprite>();
		continueButton.GetComponent<Collider2D>().enabled = false;
		continueSprite =  infoScreen.transform.FindChild("Anchor").FindChild("ContinueSprite").GetComponent<tk2dSprite>();
		continueSprite.transform.localScale = new Vector3(0f, 0f, 1f);
		continueSprite.enabled = false;
		load2 = infoScreen.transform.FindChild("Anchor").FindChild("Load").GetComponent<tk2dSpriteAnimator>();

		//Set Screen
		SetInfoScreen(GlobalVariables.loadLevelAsync);
	}

	// Update is called once per frame
	void Update () {
	}

	void SetInfoScreen(string scene){
		infoScreen.SetActive(true);

		// Only active tagged objects are found; each one is hidden so that only the chosen tip
		// shows.
		info = GameObject.FindGameObjectsWithTag("InfoScreen");
		foreach(GameObject go in info){
			go.SetActive(false);
		}
		int[] zoneTips;
		// Each zone has its own list of allowed tips, and currentInfoScreen indexes that list: in
		// zone 3 an index of 4 shows tip 5. An index past the end of the list throws.
		if(GlobalVariables.Zone == 2)
			zoneTips = new int[] {0, 1, 2, 3, 4, 5, 9};
		else if(GlobalVariables.Zone == 3)
			zoneTips = new int[] {0, 1, 2, 3, 5, 6, 7};
		else if(GlobalVariables.Zone == 5)
			zoneTips = new int[] {0, 1, 2, 3, 5, 8};
		else
			zoneTips = new int[] {0, 1, 2, 3, 4, 5};
		int currentScreen = GlobalVariables.currentInfoScreen;
		info[zoneTips[currentScreen]].SetActive(true);
		Localization.LocalizableText();
		GameControl.ChangeButtons();
		load2.Play();

		//LOADS SCENE
		async = Application.LoadLevelAsync(scene);
		// With activation held, Unity stops the load's progress at 0.9 until allowSceneActivation
		// becomes true, so the polls below wait for that exact value.
		async.allowSceneActivation = false;
		StartCoroutine("ShowSkipButton");
	}

	IEnumerator ShowSkipButton(){		
		yield return new WaitForSeconds(0.01f);
		// This polls every 0.01 s by starting a new copy of itself until the load is ready.
		if (async.progress == 0.9f){
			continueButton.GetComponent<Collider2D>().enabled = true;
			StartCoroutine("ContinueButtonEffect");
		} else {
			StartCoroutine("ShowSkipButton");
		}
	}

	IEnumerator ShowNewScene(){		
		yield return new WaitForSeconds(0.01f);
		if (async.progress == 0.9f){
			async.allowSceneActivation = true;
		} else {
			StartCoroutine("ShowNewScene");
		}
	}

	IEnumerator ContinueButtonEffect(){
		//Hide Load
		float a = 255f;
		// The loading animation shrinks and fades in steps of 0.1 every 0.025 s, with alpha
		// falling by 25.5 out of 255 each step.
		for(float i = 1f; i >= 0f; i -= 0.1f){	
			yield return new WaitForSeconds(0.025f);
			load2.transform.localScale = new Vector3(i, i, 1f);
			load2.Sprite.color = new Color(1f, 1f, 1f, a/255f);
			a -= 25.5f;	
		}
		load2.gameObject.SetActive(false);
		//Show Continue
		continueSprite.enabled = true;
		// The continue sprite grows to a quarter of full scale while its alpha rises by 10.2 each
		// 0.01 s step.
		for(float i = 0; i < 0.25f; i += 0.01f){	
			yield return new WaitForSeconds(0.01f);
			continueSprite.transform.localScale = new Vector3(i, i, 1f);
			continueSprite.color = new Color(1f, 1f, 1f, a/255f);
			a += 10.2f;
		}
		yield return new WaitForSeconds(0.01f);
		StartCoroutine("ContinueButtonEffect2");
	}

	IEnumerator ContinueButtonEffect2(){
		// The continue sprite pulses between 0.25 and 0.2 scale, restarting itself so the effect
		// never ends.
		for(float i = 0.25f; i >= 0.2f; i -= 0.01f){	
			yield return new WaitForSeconds(0.05f);
			continueSprite.transform.localScale = new Vector3(i, i, 1f);
		}
		for(float i = 0.2f; i < 0.25f; i += 0.01f){	
			yield return new WaitForSeconds(0.05f);
			continueSprite.transform.localScale = new Vector3(i, i, 1f);
		}
		yield return new WaitForSeconds(0.01f);
		StartCoroutine("ContinueButtonEffect2");
	}

	public AsyncOperation GetAsync(){
		return async;
	}
}

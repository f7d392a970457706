/*
 * Defines three buttons that act on click, and two of them also on a key, depending on the shared
 * MissionManagerScript.missionStatus. In the pause or final menu they forward ContinueGame or
 * BackToLevels to the tagged menu object. During loading, the continue buttons let the async scene
 * load activate and switch the status to isPlaying.
 */
using UnityEngine;

public class ContinueButtonSprite : MonoBehaviour {
	// Use this for initialization
	private void Start () {
	
	}
	
	
	private void Update () {
		// Releasing Return or pressing Submit triggers the button only during loading; in the
		// menus the player has to click.
		if (Input.GetKeyUp(KeyCode.Return) || GameControl.isButtonDown("Submit")) {
			if (MissionManagerScript.missionStatus == MissionStatus.isLoading) {
				OnMouseDown();
			}
		}
	}
	
	private void OnMouseDown () {
		// The sound plays on every click, even when no status branch matches.
		GameAudio.SFXPlay(GameAudio.SfxContinue, false, 1f);
		
		if (MissionManagerScript.missionStatus == MissionStatus.isPaused) {
			GameObject.FindGameObjectWithTag("PauseMenu").SendMessage("ContinueGame");
		}
		
		else if (MissionManagerScript.missionStatus == MissionStatus.isFinished) {
			GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("ContinueGame");
		}
		
		else if (MissionManagerScript.missionStatus == MissionStatus.isLoading) {
			LoadingScript loading = GameObject.Find("Cameras").transform.FindChild("CameraInterface").FindChild("Loading").GetComponent<LoadingScript>();
			// Lets the scene held by LoadingScript's async operation activate once it is loaded,
			// and marks the mission as playing at the same time.
			loading.GetAsync().allowSceneActivation = true;
			MissionManagerScript.missionStatus = MissionStatus.isPlaying;
		}
	}
}

public class LevelsButtonSprite : MonoBehaviour {
	// Use this for initialization
	private void Start () {
	
	}
	
	/// <summary>
	/// Only the paused and finished states act; any other state just plays the sound.
	/// </summary>
	private void OnMouseDown () {
		GameAudio.SFXPlay(GameAudio.SfxContinue, false, 1f);
		
		if (MissionManagerScript.missionStatus == MissionStatus.isPaused) {
			GameObject.FindGameObjectWithTag("PauseMenu").SendMessage("BackToLevels");
		}
		
		else if (MissionManagerScript.missionStatus == MissionStatus.isFinished) {
			GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("BackToLevels");
		}
	}
}

public class ContinueButtonSpriteBoss : MonoBehaviour {
	// Use this for initialization
	private void Start () {
	
	}
	
	
	private void Update () {
		// Unlike ContinueButtonSprite, only the Return key is checked here, not Submit.
		if (Input.GetKeyUp(KeyCode.Return) && MissionManagerScript.missionStatus == MissionStatus.isLoading) {
			OnMouseDown();
		}
	}
	
	private void OnMouseDown () {
		GameAudio.SFXPlay(GameAudio.SfxContinue, false, 1f);
		
		if (MissionManagerScript.missionStatus == MissionStatus.isPaused) {
			GameObject.FindGameObjectWithTag("PauseMenu").SendMessage("ContinueGame");
		}
		
		else if (MissionManagerScript.missionStatus == MissionStatus.isFinished) {
			GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("ContinueGame");
		}
		
		else if (MissionManagerScript.missionStatus == MissionStatus.isLoading) {
			LoadingScript loading = GameObject.Find("Cameras").transform.FindChild("CameraInterface").FindChild("Loading").GetComponent<LoadingScript>();
			loading.GetAsync().allowSceneActivation = true;
			MissionManagerScript.missionStatus = MissionStatus.isPlaying;
		}
	}
}

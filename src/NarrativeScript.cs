/*
 * Plays the opening and closing story sequences by fading cloud sprites, sliding pictures and
 * moving a cloud camera. The steps chain through InvokeRepeating, Invoke and coroutines, and all
 * fades share the one cloudAlpha field. The opening fades darkCloud out, slides startPicture up,
 * fades the clouds back to black, then tells FinalMenu to continue the boss scene. The closing
 * fades camDarkCloud to black, shows finalPicture, fades clear, then slides the picture left
 * before showing the final menu. While missionStatus is isFinished, Submit skips whichever story
 * is flagged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NarrativeScript : MonoBehaviour {

	SpriteRenderer startPicture, finalPicture;
	GameObject cloudCamContainer;
	GameObject clouds;
	SpriteRenderer[] darkCloud = new SpriteRenderer[3];
	SpriteRenderer[] camDarkCloud = new SpriteRenderer[3];
	Vector3 startPosFinalStory;
	bool startStory;
	bool moveClouds;
	bool bPlayFinalStory;
	bool isFirstStory;
	bool isSecondStory;
	/// <summary>
	/// Starts true so PlayStory plays the wake roar only once.
	/// </summary>
	bool bSoundPlayed = true;
	float cloudAlpha = 1f;

	void Start () {
        startPicture = GameObject.Find("NarrativePics").transform.Find("startNarrative").GetComponent<SpriteRenderer>();
        finalPicture = GameObject.Find("Cameras").transform.Find("FinalNarrative").GetComponent<SpriteRenderer>(); 
        clouds = GameObject.Find("Clouds").gameObject;
        cloudCamContainer = GameObject.Find("Cameras").transform.Find("CloudsCamera").gameObject;
        startPosFinalStory = finalPicture.transform.localPosition;
        for (int i = 0; i < 3; i++)
        {
            camDarkCloud[i] = GameObject.Find("Cameras").transform.Find("CloudsCamera").transform.Find("Cloud (" + (i + 1) + ")").GetComponent<SpriteRenderer>();
            darkCloud[i] = GameObject.Find("Clouds").transform.Find("Cloud (" + (i + 1) + ")").GetComponent<SpriteRenderer>();
        }
        startPicture.enabled = false;
	}

	void Update () {	
		if (MissionManagerScript.missionStatus == MissionStatus.isFinished) {
			if (GameControl.isButtonDown("Submit")) {
				// Each flag turns true 1 s after its story starts moving, so Submit cannot skip
				// right away.
				if (this.isFirstStory || this.isSecondStory) {
					// skip first story
					if (this.isFirstStory) {
						this.CancelInvoke ("SetBlackCloud");
						this.startStory = false;
						this.isFirstStory = false;
						GameAudio.SFXPlay (GameAudio.SfxContinue);
						GameAudio.MusicStop ();
						GameObject.FindGameObjectWithTag ("FinalMenu").SendMessage ("ContinueBossScene");
					} else if(this.isSecondStory) {
						// skip second story
						this.bPlayFinalStory = false;
						this.isSecondStory = false;
						this.SetEndPosFinalPic();
						GameAudio.SFXPlay (GameAudio.SfxContinue);
						GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("showFinalMenu");
					}
				}
			}
		}
		if (this.startStory) {
			this.PlayStory ();
		}
		if (this.moveClouds) {
			this.MoveCloudCamera();
		}
		if (this.bPlayFinalStory) {
			this.PlayFinalStory();
		}
	}
	//------------------------------------------------------------
	void StartNarrativeStory() {

		this.startPicture.enabled = true;
		this.InvokeRepeating ("SetTransparentCloud", 0.1f, 0.05f);
	}

	//------------------------------------------------------------
	void SetTransparentCloud() {
		// Alpha falls 0.02 every 0.05 s, roughly 2.5 s from 1 to 0. Movement starts 1 s after
		// that.
		if (this.cloudAlpha > 0) {
			for (int i = 0; i < 3; i++) {
				this.darkCloud [i].color = new Color (1f, 1f, 1f, this.cloudAlpha);
			}
			this.cloudAlpha -= 0.02f;
		} else {
			this.CancelInvoke ("SetTransparentCloud");
			this.cloudAlpha = 0f;
			Invoke ("StartMovement", 1f);
		}
	}
	
	//------------------------------------------------------------
	void SetBlackCloud() {
		this.cloudAlpha += 0.02f;
		if (this.cloudAlpha <= 1f) {
			for (int i = 0; i < 3; i++) {
				this.darkCloud [i].color = new Color (1f, 1f, 1f, this.cloudAlpha);
			}
		} else {
			this.CancelInvoke ("SetBlackCloud");
			for (int i = 0; i < 3; i++) {
				// The camera clouds take over the black cover before MoveCloudCamera slides them.
				this.camDarkCloud [i].enabled = true;
			}
			this.startStory = false;
			this.isFirstStory = false;
			GameAudio.MusicStop ();
			GameObject.FindGameObjectWithTag ("FinalMenu").SendMessage ("ContinueBossScene");
			this.moveClouds = true;
			// Reset to 1 for the next fade.
			this.cloudAlpha = 1f;
		}
	}

	IEnumerator StartFinalStory() {
		// The camera clouds start transparent at x -103, then SetFinalBlackCloud raises them 0.02
		// every 0.05 s.
		yield return new WaitForSeconds(1f);
		for(int i=0; i<3; i++) {
			this.camDarkCloud[i].color = new Color (1f, 1f, 1f, 0);
            camDarkCloud[i].enabled = true;
			
		}
		this.cloudCamContainer.transform.localPosition = new Vector3(-103f, this.cloudCamContainer.transform.localPosition.y, this.cloudCamContainer.transform.localPosition.z);
		this.cloudAlpha = 0f;
		InvokeRepeating ("SetFinalBlackCloud", 0.02f, 0.05f);
		yield break;
	}

	void SetTransparentFinalCloud() {
		if (this.cloudAlpha > 0f) {
			for (int i = 0; i < 3; i++) {
				this.camDarkCloud [i].color = new Color (1f, 1f, 1f, this.cloudAlpha);
			}
			this.cloudAlpha -= 0.02f;
		} else {
			this.CancelInvoke ("SetTransparentFinalCloud");
			this.cloudAlpha = 0f;
			// Once the clouds are clear, the picture starts sliding, and the skip flag opens 1 s
			// later.
			this.bPlayFinalStory = true;
			Invoke ("SetBoolSecondStory", 1f);
		}
	}


	void SetFinalBlackCloud() {
		this.cloudAlpha += 0.02f;
		if (this.cloudAlpha <= 1f) {
			for (int i = 0; i < 3; i++) {
				this.camDarkCloud [i].color = new Color (1f, 1f, 1f, this.cloudAlpha);
			}
		} else {
			this.CancelInvoke ("SetFinalBlackCloud");
			this.finalPicture.enabled = true;
			InvokeRepeating ("SetTransparentFinalCloud", 0.1f, 0.05f);
			this.cloudAlpha = 1f;
		}
	}

	IEnumerator SetBlackCloudToMission() {
		yield return new WaitForSeconds(0.1f);
		this.cloudAlpha = 0f;
		// A slower fade, 0.01 every 0.09 s or roughly 9 s to full black, with no follow-up step.
		InvokeRepeating ("BlackCloudForMission", 0.05f, 0.09f);

		yield break;
	}

	void BlackCloudForMission() {
		this.cloudAlpha += 0.01f;
		if (this.cloudAlpha <= 1f) {
			for (int i = 0; i < 3; i++) {
				this.camDarkCloud [i].color = new Color (1f, 1f, 1f, this.cloudAlpha);
			}
		} else {
			this.CancelInvoke ("BlackCloudForMission");
			this.cloudAlpha = 1f;
		}
	}

	void StartMovement() {
		this.startStory = true;
		Invoke ("SetBoolFirstStory", 1f);
	}
	
	//------------------------------------------------------------	
	void PlayStory() {
		// Slides at 1 unit/s toward y 27. The roar plays once past y 20, and the black fade starts
		// past 26.
		this.startPicture.transform.localPosition = Vector3.MoveTowards(this.startPicture.transform.localPosition, new Vector3(this.startPicture.transform.localPosition.x, 27f, this.startPicture.transform.localPosition.z), 1f * Time.deltaTime);
		if (this.startPicture.transform.localPosition.y > 20 && this.bSoundPlayed) {
			this.bSoundPlayed = false;
			GameAudio.SFXPlay (GameAudio.SfxBossWakeRoar, false, 0.8f);
		}
		if (this.startPicture.transform.localPosition.y > 26f) {
			InvokeRepeating ("SetBlackCloud", 0.01f, 0.5f);
		}
	}

	void StopPlaying() {
		this.startStory = false;
	}

	void SetBoolFirstStory() {
		this.isFirstStory = true;
	}

	void SetBoolSecondStory() {
		this.isSecondStory = true;
	}

	void PlayFinalStory() {
		// Slides at 1 unit/s toward x -75.25, then shows the final menu, the same end the Submit
		// skip reaches.
		if(this.finalPicture.transform.localPosition.x > -75.25f) {
			this.finalPicture.transform.localPosition = Vector3.MoveTowards(this.finalPicture.transform.localPosition, new Vector3(-75.25f, this.finalPicture.transform.localPosition.y, this.finalPicture.transform.localPosition.z), 1f * Time.deltaTime);
		} else { 
			this.bPlayFinalStory = false;
			this.isSecondStory = false;
			GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("showFinalMenu");
		}
	}

	void MoveCloudCamera() {
		// Moves at 20 units/s toward 64.2 and stops once past 64. Clearing moveClouds ends the
		// per-frame calls from Update.
		if(this.cloudCamContainer.transform.localPosition.x < 64f) {
			this.cloudCamContainer.transform.localPosition = Vector3.MoveTowards(this.cloudCamContainer.transform.localPosition, new Vector3(64.2f, this.cloudCamContainer.transform.localPosition.y, this.cloudCamContainer.transform.localPosition.z), 20f * Time.deltaTime);
		} else {
			this.CancelInvoke ("MoveCloudCamera");
			this.moveClouds = false;
		}
	}

	void SetEndPosFinalPic() 	{
		// When the story is skipped, snaps the picture to its end position.
		this.finalPicture.transform.localPosition = new Vector3 (-75f, this.finalPicture.transform.localPosition.y, this.finalPicture.transform.localPosition.z);
	}
	
	IEnumerator RestartFinalStory() {
		// Hides the clouds and picture, then after a short wait returns the picture to the start
		// position saved in Start.
		this.clouds.SetActive(false);
		this.finalPicture.enabled = false;
		yield return new WaitForSeconds(0.01f);
		this.finalPicture.transform.localPosition = this.startPosFinalStory;
		yield break;
	}
}

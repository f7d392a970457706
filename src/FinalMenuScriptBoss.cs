/*
 * Runs the end-of-mission menu and the hand-off into the boss stage and the final story. Update
 * watches the static mission status. On the first finished frame it shows the objectives list if
 * this is the boss scene; otherwise it calls ContinueGame after 1.5 s, and R and L restart the
 * mission or go back to the levels. The coroutines are reached by name through SendMessage and
 * Invoke and share guard flags. isButtonPress blocks repeat presses until SetRestart or
 * SetRestarting clears it, isShown makes the finish handling run once, and isPlayingAnim stays
 * true until SetMissionFinished or SetFalsePlayingAnim clears it.
 */
using UnityEngine;
using System.Collections;

public class FinalMenuScriptBoss : MonoBehaviour {
	GameObject backgroundSprite;
	//Objectives List
	GameObject endMenu, objectivesList;

	//GUI
	tk2dSprite nextButton;
	GameObject healthInterface;
	GameObject notificationInterface;
	GameObject enemies;
	ScenesManagerScriptLevel sceneManScript;
	MissionManagerScript missionManagerScript;
	MissionStatus status;
	bool isShown = false;
	GameObject cloud;
	/// <summary>
	/// This flag is true during the boss-mission intro, when Update slides the cloud.
	/// GoBossMissionFalse clears it 5 s after ContinueGame sets it.
	/// </summary>
	bool goBossMission = false;
	bool isButtonPress =  false;
	/// <summary>
	/// Because this starts true, ContinueGame skips its exit animations and the final story until a
	/// message clears it.
	/// </summary>
	bool isPlayingAnim = true;

	// Use this for initialization
	void Start () {
		// This needs objects named Cameras, CameraInterface, NormalLevel, MissionManager and
		// Clouds to exist at start; any missing one throws here.
		backgroundSprite = GameObject.Find("Cameras").transform.FindChild("CameraInterface").transform.FindChild("BackgroundGameMenu").gameObject;
		isShown = false;
		notificationInterface = GameObject.Find("Cameras").transform.Find("CameraInterface").transform.Find("AnchorUpperRight").gameObject;
		enemies = GameObject.Find("NormalLevel").transform.Find("Enemies").gameObject;
		missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
		endMenu = transform.FindChild("EndMenu").gameObject;
		objectivesList = transform.FindChild("ObjectivesList").gameObject;
		nextButton = endMenu.transform.FindChild("NextButton").GetComponent<tk2dSprite>();
		endMenu.transform.FindChild("MissionText").GetComponent<tk2dTextMesh>().text = Localization.GetText("MissionKey") + " " + 
																						GlobalVariables.Zone + "-" + GlobalVariables.Mission;
		sceneManScript = GameObject.Find("Cameras").GetComponent<ScenesManagerScriptLevel>();
		cloud = GameObject.Find("Clouds");
		isButtonPress = false;
	}
	
	// Update is called once per frame
	void Update () {
			// Once isShown is set, later finished frames fall through to the key checks; with no
			// key pressed and goBossMission true, the cloud moves.
			if (MissionManagerScript.missionStatus == MissionStatus.isFinished && isShown  == false){
				isShown = true;
				if (GlobalVariables.isBossScene)
					ShowObjectives();
				else
					Invoke("ShowBossLevel", 1.5f);
			} else if(MissionManagerScript.missionStatus == MissionStatus.isFinished && Input.GetKeyUp(KeyCode.R)){
				GameAudio.SFXPlay(GameAudio.SfxContinue);
				SendMessage("RestartGame");
			} else if(MissionManagerScript.missionStatus == MissionStatus.isFinished && Input.GetKeyUp(KeyCode.L)){
				GameAudio.SFXPlay(GameAudio.SfxContinue);
				SendMessage("BackToLevels");
			} else if(goBossMission){
				// The cloud slides toward local x 130 at 10 units per second, keeping its y and z.
				cloud.transform.localPosition = Vector3.MoveTowards(cloud.transform.localPosition, 
																		new Vector3(130, cloud.transform.localPosition.y, 
																					cloud.transform.localPosition.z), 10*Time.deltaTime);
			}
	}


	//Show Final Menu
	void ShowObjectives(){	
		// When this is reached from Update, isBossScene is true, so the 6 s delay is the one
		// taken.
		if(GlobalVariables.Zone == 5 && GlobalVariables.Mission == 10 && !GlobalVariables.isBossScene){
			Invoke("ShowObjectivesList", 2.5f);
		}else{
			Invoke("ShowObjectivesList", 6f);
		}
	}

	//Load Menu
	void ShowObjectivesList(){
		backgroundSprite.SetActive(true);
		objectivesList.SendMessage("LoadInfo");
		objectivesList.GetComponent<Animation>().Play("ObjectivesListEnterAnimation");
		NextMissionButton();
		GameAudio.SFXPlay(GameAudio.SfxObjectivesList, false, 0.8f);
	}

	IEnumerator showFinalMenu(){
		yield return new WaitForSeconds(3f);
		GameObject.Find("NarrativePics").SendMessage("SetBlackCloudToMission");
		yield return new WaitForSeconds(7f);
		GlobalVariables.isBossScene = false;
		MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
		SceneChangeManager.LoadNextLevel();
	}

	//Connect with PlayerPrefs
	void NextMissionButton(){
		int z = missionManagerScript.GetZone();
		int m = missionManagerScript.GetMission();
		float objectives = missionManagerScript.GetObjectives();
		float collectedFloat = 0;
		// Each objective counts as done when a saved key, built as version + "Z" + zone + "M" +
		// mission + "O" + index + "S", holds 1.
		for (int i = 1; i <= objectives; i++){
			if(PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + z + "M" + m + "O" + i + "S") == 1)
				collectedFloat ++;
		}
		// Next needs at least half the objectives: 2 of 3 gives 66.7 and enables the button, while
		// 1 of 3 gives 33.3, dims it to half alpha and turns its collider off. With zero
		// objectives, 0/0 is NaN, the comparison fails and the button is disabled.
		float objectivesPorcentage = (collectedFloat / objectives) * 100;
		if(objectivesPorcentage >= 50){
			nextButton.gameObject.GetComponent<Collider2D>().enabled = true;
			nextButton.color = new Color(1, 1, 1, 1);
		} else {
			nextButton.gameObject.GetComponent<Collider2D>().enabled = false;
			nextButton.color = new Color(1, 1, 1, 0.5f);
		}
		
	}

	//BUTTONS
	IEnumerator BackToLevels(){
		if(!isButtonPress){
			isButtonPress = true;
			objectivesList.GetComponent<Animation>().Play("ObjectivesListRightAnimation");
			endMenu.GetComponent<Animation>().Play("EndMenuLeftAnimation");
			// Waiting 0.6 s lets both slide-out animations play before the scene loads.
			yield return new WaitForSeconds(0.6f);
			SceneChangeManager.LoadLevelsScene();
			MissionsSceneManager.isFromGame = true;
			GlobalVariables.isBossScene = false;
			MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
		}
	}

	//Restart Button
	IEnumerator RestartGame(){
		if(!isButtonPress){
			isButtonPress = true;
			isPlayingAnim = true;
			objectivesList.GetComponent<Animation>().Play("ObjectivesListDownAnimation");
			endMenu.GetComponent<Animation>().Play("EndMenuUpAnimation");
			yield return new WaitForSeconds(0.6f);
			backgroundSprite.SetActive(false);
			// This clears isButtonPress so the menu works again; setting isShown to false below
			// lets Update show the menu at the next finish.
			SetRestart();
			GameObject.Find("NarrativePics").SendMessage("RestartFinalStory");
			GameObject.Find("Mop").GetComponent<MopScript>().SendMessage("SetRestart");
			isShown = false;
		}
	}

	IEnumerator ContinueGame(){
		if(!isButtonPress){
			isButtonPress = true;

			// Exit animations play only in the boss scene, and only after isPlayingAnim has been
			// cleared.
			if (GlobalVariables.isBossScene  && !isPlayingAnim){//End of Boss scene
				objectivesList.GetComponent<Animation>().Play("ObjectivesListLeftAnimation");
				endMenu.GetComponent<Animation>().Play("EndMenuRightAnimation");
			}
			yield return new WaitForSeconds(0.01f);
			// Zone 5, mission 10 outside the boss scene starts the boss intro: the cloud slides,
			// menu music plays, enemies are hidden, and after 6 s the narrative begins.
			if(GlobalVariables.Zone == 5 && GlobalVariables.Mission == 10 && !GlobalVariables.isBossScene){
				goBossMission = true;			//DO BOSS MISSION ANIMATION
				GameAudio.MusicStop();
				GameAudio.MusicPlay(GameAudio.MainMenuMusicName);
				Invoke("GoBossMissionFalse", 5f);
				enemies.SetActive(false);
				yield return new WaitForSeconds(6f);
				notificationInterface.SetActive(false);
				GameObject.Find("NarrativePics").SendMessage("StartNarrativeStory");
				backgroundSprite.SetActive(false);
			}else{
				if(!isPlayingAnim){//Start Final Story
					isPlayingAnim = true;
					SendMessage("StartStory");
				}

			}
			// Both branches end by setting the status to finished again; isButtonPress is left
			// true here.
			MissionManagerScript.missionStatus = MissionStatus.isFinished;
		}
	}

	IEnumerator StartStory(){
		GameObject.Find("NarrativePics").SendMessage("StartFinalStory");
		MissionManagerScript.missionStatus = MissionStatus.isFinished;
		yield return new WaitForSeconds(3f);
		// Three seconds after the final story starts, the boss manager is destroyed and unused
		// assets are freed.
		Destroy(GameObject.Find("BossManager"));
		Resources.UnloadUnusedAssets();
		
		GameAudio.MusicStop();
		GameAudio.MusicPlay(GameAudio.Zone2MusicName);
		backgroundSprite.SetActive(false);
	}

	IEnumerator ContinueBossScene(){
		yield return new WaitForSeconds(0.1f);
		GameAudio.MusicPlay(GameAudio.Zone5MusicName);
		backgroundSprite.SetActive(false);
		// The camera scripts are swapped: the follow camera turns off at once, and
		// enableCameraBoss turns on the boss camera script 0.5 s later.
		GameObject.Find("Cameras").GetComponent<CamerasScriptBoss>().enabled = false;
		Invoke("enableCameraBoss", 0.5f);					//DO BOSS LEVEL ANIMATION
		MissionManagerScript.missionStatus = MissionStatus.isPlaying;
		GlobalVariables.isBossScene = true;
		// NormalLevel is destroyed before the unload call, so its assets count as unused.
		Destroy(GameObject.Find("NormalLevel"));
		Resources.UnloadUnusedAssets();

		sceneManScript.enableScene(0, true);
		Invoke("SetRestarting", 1f);
	}



	void SaveData(){
	}

	void enableCameraBoss(){
		GameObject.Find("Cameras").GetComponent<BossCamerasScriptLevel>().enabled = true;
	}

	//Restart Game
	void SetRestart(){
		isButtonPress = false;
		objectivesList.SendMessage("SetRestart");
		
	}

	void SetRestarting(){
		GameObject.Find("Mop").SendMessage("Idle");
		GameObject.Find("Mop").SendMessage("FullEnergy");
		// The mop is placed at local x 235, y 5, keeping its z.
		GameObject.Find("Mop").transform.localPosition = new Vector3(235f, 5f, GameObject.Find("Mop").transform.localPosition.z);
		isShown = false;
		isButtonPress = false;
		// This throws if NarrativePics has no child named startNarrative.
		Destroy(GameObject.Find("NarrativePics").transform.Find("startNarrative").gameObject);
		Resources.UnloadUnusedAssets();
	}

	void ShowBossLevel(){
		SendMessage("ContinueGame");
	}

	void GoBossMissionFalse(){
		goBossMission = false;
	}

	void SetMissionFinished(){
		// Clearing isPlayingAnim lets the next ContinueGame play the exit animations or start the
		// final story.
		isPlayingAnim = false;
		MissionManagerScript.missionStatus = MissionStatus.isFinished;
	}

	IEnumerator SetFalsePlayingAnim(){
		yield return new WaitForSeconds(0.5f);
		isPlayingAnim = false;
	}
}

/*
 * Builds the end-of-mission objectives panel from every ObjectiveScript on the MissionManager
 * object, filling up to six checklist rows and a status line. Start lays out the rows for the
 * objective count. LoadInfo then sets icons, descriptions and the status rating, leaving them
 * hidden, so it must run before ShowChecklist reveals them. The reveal is a timed chain: ShowInfo,
 * ShowStatus, StatusEffect, ShowEndMenu, then ShowKeyPass. SetRestart puts the list back to its
 * laid-out position and scale.
 */
using System.Collections;
using UnityEngine;

public class ObjectivesListScriptBoss : MonoBehaviour {

	private GameObject missionManager;
	private ObjectiveScript[] objectives;
	private GameObject list;
	private GameObject[] checkList;
	private GameObject status;
	private string objectivesListResizeAnimation;
	
	void Start () {
		missionManager = GameObject.Find ("MissionManager");
		objectives = missionManager.GetComponents<ObjectiveScript>();
		list = transform.FindChild("List").gameObject;
		list.transform.FindChild("Title").GetComponentInChildren<tk2dTextMesh>().text = Localization.GetText("ObjectivesKey") + ":";
		// There are six fixed rows, and row i shows objectives[i] in the order GetComponents
		// returns them.
		checkList = new GameObject[6];
		checkList[0] = list.transform.FindChild ("Objective1").gameObject;
		checkList[1] = list.transform.FindChild ("Objective2").gameObject;
		checkList[2] = list.transform.FindChild ("Objective3").gameObject;
		checkList[3] = list.transform.FindChild ("Objective4").gameObject;
		checkList[4] = list.transform.FindChild ("Objective5").gameObject;
		checkList[5] = list.transform.FindChild ("Objective6").gameObject;
		status = transform.FindChild("List").FindChild("Status").gameObject;
		AdjustList();
	}

	void Update () {	
	}

	void AdjustList() {
		for (int i = 0; i < 6; i++) {
			checkList[i].SetActive(false);
		}
		for (int i = 0; i < objectives.Length; i++) {
			checkList[i].SetActive(true);
		}
		switch(objectives.Length) {
		case 1:
			status.transform.localPosition = new Vector3(0f, -2.99f, 0f);
			list.transform.localPosition = new Vector3(0f, -3.5f, 0f);
			objectivesListResizeAnimation = "ObjectivesListResizeAnimation1";
			break;
		case 2:
			status.transform.localPosition = new Vector3(0f, -4.340001f, 0f);
			list.transform.localPosition = new Vector3(0f, -3f, 0f);
			objectivesListResizeAnimation = "ObjectivesListResizeAnimation2";
			break;
		case 3:
			status.transform.localPosition = new Vector3(0f, -5.690001f, 0f);
			list.transform.localPosition = new Vector3(0f, -2.25f, 0f);
			objectivesListResizeAnimation = "ObjectivesListResizeAnimation3";
			break;
		case 4:
			status.transform.localPosition = new Vector3(0f, -7.040001f, 0f);
			list.transform.localPosition = new Vector3(0f, -1.5f, 0f);
			objectivesListResizeAnimation = "ObjectivesListResizeAnimation4";
			break;
		case 5:
			status.transform.localPosition = new Vector3(0f, -8.390002f, 0f);
			list.transform.localPosition = new Vector3(0f, -0.75f, 0f);
			objectivesListResizeAnimation = "ObjectivesListResizeAnimation5";
			break;
		case 6:
			status.transform.localPosition = new Vector3(0f, -9.740003f, 0f);
			list.transform.localPosition = new Vector3(0f, 0f, 0f);
			objectivesListResizeAnimation = "ObjectivesListResizeAnimation6";
			break;
		}
	}

	void LoadInfo() {
		int i;
		int n = objectives.Length;
		tk2dSprite icon;
		tk2dTextMesh description;
		for(i = 0; i < n; i++) {
			icon = checkList[i].transform.FindChild("Icon").GetComponent<tk2dSprite>();
			description = checkList[i].transform.FindChild("Description").GetComponent<tk2dTextMesh>();
			// Each objective type has a _yes sprite when complete and a _no sprite for any other
			// status; types not listed keep the icon's current sprite.
			switch(objectives[i].objectType) {
			case ObjectType.Enemy:
				if(objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
					icon.SetSprite("enemiesObjective_yes");
				}
				else {
					icon.SetSprite("enemiesObjective_no");
				}
				break;
			case ObjectType.Health:
				if(objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
					icon.SetSprite("healthObjective_yes");
				}
				else {
					icon.SetSprite("healthObjective_no");
				}
				break;
			case ObjectType.Place:
				if(objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
					icon.SetSprite("placesObjective_yes");
				}
				else {
					icon.SetSprite("placesObjective_no");
				}
				break;
			case ObjectType.PowerUp:
				if(objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
					icon.SetSprite("powerObjective_yes");
				}
				else {
					icon.SetSprite("powerObjective_no");
				}
				break;
			case ObjectType.TrashItem:
				if(objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
					icon.SetSprite("trashObjective_yes");
				}
				else {
					icon.SetSprite("trashObjective_no");
				}
				break;
			}
			// Descriptions come from localizedDescription by the same index, so that list must
			// line up with the component order.
			description.text = missionManager.GetComponent<MissionManagerScript>().localizedDescription[i];
			// Icon and description are hidden here and shown one at a time by ShowInfo.
			icon.gameObject.SetActive(false);
			description.gameObject.SetActive(false);
		}
		icon = status.transform.FindChild("Icon").GetComponent<tk2dSprite>();
		tk2dTextMesh statusText = status.transform.FindChild("StatusText").GetComponent<tk2dTextMesh>();
		// complete is a float so the division below is not integer division: 1 of 3 gives 33.3, not
		// 0.
		float complete = 0;
		foreach(ObjectiveScript o in objectives) {
			if(o.objectiveStatus == ObjectiveStatus.Complete) {
				complete++;
			}
		}
		// For 2 complete of 3, progress is 66.7, which falls in the 50-or-more tier. With no
		// objectives the division gives NaN, which fails both comparisons and takes the last
		// branch.
		float progress = complete / objectives.Length * 100f;
		if(progress >= 100) {
			icon.SetSprite("progressIcon");
			icon.color = new Color(0f, .8f, 1f); //celeste
			statusText.text = Localization.GetText("CleanedKey");
			statusText.color = new Color(0f, .8f, 1f);
			TrophySystem.CleanMissionTrophy();			
		}
		else if(progress >= 50) {
			icon.SetSprite("progressIcon");
			icon.color = new Color(0.498039f, .6f, 0.8352941f); //azul
			statusText.text = Localization.GetText("EnoughKey");
			statusText.color = new Color(0.498039f, .6f, 0.8352941f);
		}
		else {
			icon.SetSprite("progressIcon");
			icon.color = new Color(1f, 0.1411765f, 0.7529412f); //rosado
			statusText.text = Localization.GetText("ContaminatedKey");
			statusText.color = new Color(1f, 0.1411765f, 0.7529412f);
		}
		icon.gameObject.SetActive(false);
		statusText.gameObject.SetActive(false);
	}

	void ShowChecklist() {
		StartCoroutine("ShowInfo");
	}

	/// <summary>
	/// Reveals one row every 0.4 seconds after a 0.1 second pause, playing the complete or
	/// incomplete sound for each. With three objectives the last row appears 1.3 seconds in, and
	/// the status follows 1 second later.
	/// </summary>
	IEnumerator ShowInfo() {
		int n = objectives.Length;
		yield return new WaitForSeconds(.1f);
		int i = 0; 
		while(i < n) {
			yield return new WaitForSeconds(.4f);
			GameObject icon = checkList[i].transform.FindChild("Icon").gameObject;
			GameObject description = checkList[i].transform.FindChild("Description").gameObject;
			icon.SetActive(true);
			icon.GetComponent<Animation>().Play();
			description.SetActive(true);
			if(objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
				GameAudio.SFXPlay(GameAudio.SfxObjectiveComplete, false, .8f);
			}
			else {
				GameAudio.SFXPlay(GameAudio.SfxObjectiveIncomplete, false, .8f);
			}
			i++;
		}
		yield return new WaitForSeconds(1f);
		ShowStatus();		
	}

	void ShowStatus() {
		GameObject icon = status.transform.FindChild("Icon").gameObject;
		icon.SetActive(true);
		StartCoroutine("StatusEffect");
	}

	/// <summary>
	/// Shows the status text with the results sound and blinks it off and on twice in 0.05 to 0.1
	/// second steps; after 0.5 seconds more it opens the end menu.
	/// </summary>
	IEnumerator StatusEffect() {
		GameObject statusText = status.transform.FindChild("StatusText").gameObject;
		yield return new WaitForSeconds(.5f);
		statusText.SetActive(true);
		GameAudio.SFXPlay(GameAudio.SfxObjectivesResults, false, .8f);
		yield return new WaitForSeconds(.1f);
		statusText.SetActive(false);
		yield return new WaitForSeconds(.05f);
		statusText.SetActive(true);
		yield return new WaitForSeconds(.05f);
		statusText.SetActive(false);
		yield return new WaitForSeconds(.05f);
		statusText.SetActive(true);
		yield return new WaitForSeconds(.5f);
		ShowEndMenu();
	}

	void ShowEndMenu() {
		// The list plays the resize animation that AdjustList chose for the objective count, and
		// the key pass appears half a second later.
		transform.parent.FindChild("EndMenu").GetComponent<Animation>().Play();
		GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("SetFalsePlayingAnim");
		list.GetComponent<Animation>().Play(objectivesListResizeAnimation);
		Invoke("ShowKeyPass", .5f);
	}

	void ShowKeyPass() {
		transform.parent.FindChild("EndMenu").FindChild("KeyPass").SendMessage("ShowKeyPass");
	}

	/// <summary>
	/// Restores the list to the same per-count position AdjustList set and to unit scale, undoing
	/// what the resize animation moved.
	/// </summary>
	void SetRestart() {
		switch(objectives.Length) {
		case 1:
			list.transform.localPosition = new Vector3(0f, -3.5f, 0f);
			break;
		case 2:
			list.transform.localPosition = new Vector3(0f, -3f, 0f);
			break;
		case 3:
			list.transform.localPosition = new Vector3(0f, -2.25f, 0f);
			break;
		case 4:
			list.transform.localPosition = new Vector3(0f, -1.5f, 0f);
			break;
		case 5:
			list.transform.localPosition = new Vector3(0f, -0.75f, 0f);
			break;
		case 6:
			list.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		}
		list.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}

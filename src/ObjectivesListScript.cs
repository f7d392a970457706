/*
 * Runs the end-of-mission results list: one row per ObjectiveScript on the MissionManager, then an
 * overall status line, then the end menu. Start picks the six row slots, lays out list and status
 * for the objective count, and stores the matching resize animation name. LoadInfo fills icons,
 * descriptions and the status line, then hides them all. ShowChecklist reveals the rows one by one
 * with a sound each, ShowStatus flickers the status text in, and ShowEndMenu plays the end menu
 * and list resize animations before telling KeyPass to show. LoadInfo, ShowChecklist and
 * SetRestart have no caller in this class.
 */
using UnityEngine;
using System.Collections;

public class ObjectivesListScript : MonoBehaviour {
	
	private GameObject missionManager;
	private ObjectiveScript[] objectives;
	
	private GameObject list;
	private GameObject[] checkList;
	private GameObject status;
	
	/// <summary>
	/// Set by AdjustList to the clip matching the objective count, and played on the list by
	/// ShowEndMenu.
	/// </summary>
	private string objectivesListResizeAnimation;
	
	// Use this for initialization
	private void Start () {
		missionManager = GameObject.Find("MissionManager");
		objectives = missionManager.GetComponents<ObjectiveScript>();
		
		list = transform.FindChild("List").gameObject;
	
		list.transform.FindChild("Title").GetComponentInChildren<tk2dTextMesh>().text = Localization.GetText("ObjectivesKey") + ":";
		checkList = new GameObject[6];
		checkList[0] = list.transform.FindChild("Objective1").gameObject;
		checkList[1] = list.transform.FindChild("Objective2").gameObject;
		checkList[2] = list.transform.FindChild("Objective3").gameObject;
		checkList[3] = list.transform.FindChild("Objective4").gameObject;
		checkList[4] = list.transform.FindChild("Objective5").gameObject;
		checkList[5] = list.transform.FindChild("Objective6").gameObject;
	
		status = transform.FindChild("List").FindChild("Status").gameObject;
		
		AdjustList();
	}
	
	// Update is called once per frame
	private void Update () {
		
	}

	
	/// <summary>
	/// Rows are switched on as in the briefing panel, but the layout moves the whole list and its
	/// status line. Each extra objective raises the list (y -3.5 for one, then -3, -2.25, -1.5,
	/// -0.75, 0) and drops the status by about 1.35 units, e.g. -2.99 for one and -4.34 for two.
	/// </summary>
	private void AdjustList () {
		// Disable all objectives
		for (int i = 0; i < 6; i++) {
			checkList[i].SetActive(false);
		}
		// Enable objectives for this mission
		for (int i = 0; i < objectives.Length; i++) {
			checkList[i].SetActive(true);
		}
		// Adjust text positions
		switch(objectives.Length) {
			case 1:
				status.transform.localPosition = new Vector3(0, -2.99f, 0);
				list.transform.localPosition = new Vector3(0, -3.5f, 0);
				objectivesListResizeAnimation = "ObjectivesListResizeAnimation1";
				break;
			case 2:
				status.transform.localPosition = new Vector3(0, -4.340001f, 0);
				list.transform.localPosition = new Vector3 (0, -3f, 0);
				objectivesListResizeAnimation = "ObjectivesListResizeAnimation2";
				break;
			case 3:
				status.transform.localPosition = new Vector3(0, -5.690001f, 0);
				list.transform.localPosition = new Vector3 (0, -2.25f, 0);
				objectivesListResizeAnimation = "ObjectivesListResizeAnimation3";
				break;
			case 4:
				status.transform.localPosition = new Vector3(0, -7.040001f, 0);
				list.transform.localPosition = new Vector3 (0, -1.5f, 0);
				objectivesListResizeAnimation = "ObjectivesListResizeAnimation4";
				break;
			case 5:
				status.transform.localPosition = new Vector3(0, -8.390002f, 0);
				list.transform.localPosition = new Vector3 (0, -0.75f, 0);
				objectivesListResizeAnimation = "ObjectivesListResizeAnimation5";
				break;
			case 6:
				status.transform.localPosition = new Vector3(0, -9.740003f, 0);
				list.transform.localPosition = new Vector3 (0, 0, 0);
				objectivesListResizeAnimation = "ObjectivesListResizeAnimation6";
				break;
		}
		
	}
	
	/// <summary>
	/// Prepares the reveal. It sets each row's icon from that objective's own status and its text
	/// from localizedDescription, then hides icon and text so ShowInfo can bring them in one at a
	/// time.
	/// </summary>
	private void LoadInfo () {
		tk2dSprite spriteIcon;
		tk2dTextMesh textMeshDescription;
			
		// Fill checkList with correct icon sprite and description
		for (int i = 0, total = objectives.Length; i < total; i++) {
			// Load Icon
			spriteIcon = checkList[i].transform.FindChild("Icon").GetComponent<tk2dSprite>();
			textMeshDescription = checkList[i].transform.FindChild("Description").GetComponent<tk2dTextMesh>();
			
			switch (objectives[i].objectType) {
				case ObjectType.Enemy:
					if (objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("enemiesObjective_yes");
					}
					else {
						spriteIcon.SetSprite("enemiesObjective_no");
					}
					break;
				case ObjectType.Health:
					if (objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("healthObjective_yes");
					}
					else {
						spriteIcon.SetSprite("healthObjective_no");
					}
					break;
				case ObjectType.Place:
					if (objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("placesObjective_yes");
					}
					else {
						spriteIcon.SetSprite("placesObjective_no");
					}
					break;
				case ObjectType.PowerUp:
					if (objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("powerObjective_yes");
					}
					else {
						spriteIcon.SetSprite("powerObjective_no");
					}
					break;
				case ObjectType.TrashItem:
					if (objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("trashObjective_yes");
					}
					else {
						spriteIcon.SetSprite("trashObjective_no");
					}
					break;
			}
			// Descriptions come from the mission manager's localizedDescription, by the same index
			// i.
			textMeshDescription.text = missionManager.GetComponent<MissionManagerScript>().localizedDescription[i];
			spriteIcon.gameObject.SetActive(false);
			textMeshDescription.gameObject.SetActive(false);
		}
		
		spriteIcon = status.transform.FindChild("Icon").GetComponent<tk2dSprite>();
		textMeshDescription = status.transform.FindChild("StatusText").GetComponent<tk2dTextMesh>();
		
		// Held as a float so the division keeps fractions: 1 of 3 gives 33.3 (pink), 2 of 3 gives
		// 66.7 (blue) and 3 of 3 gives 100 (cyan).
		float complete = 0f;
		foreach (ObjectiveScript objective in objectives) {
			if (objective.objectiveStatus == ObjectiveStatus.Complete) {
				complete++;
			}
		}
		
		// With no objectives this is 0/0, which is NaN; both comparisons below are then false and
		// the pink branch is taken.
		float progress = (complete/objectives.Length)*100f;
		
		if (progress >= 100f) {
			spriteIcon.SetSprite("progressIcon");
			spriteIcon.color = new Color(0f, 0.8f, 1f);	// Cyan
			textMeshDescription.text = Localization.GetText("CleanedKey");
			textMeshDescription.color = new Color(0f, 0.8f, 1f);	// Cyan
			// Only a fully completed mission reaches this call.
			TrophySystem.CleanMissionTrophy();
		}
		else if (progress >= 50f) {
			spriteIcon.SetSprite("progressIcon");
			spriteIcon.color = new Color(0.49803922f, 0.6f, 0.8352941f);	// Blue
			textMeshDescription.text = Localization.GetText("EnoughKey");
			textMeshDescription.color = new Color(0.49803922f, 0.6f, 0.8352941f);	// Blue
		}
		else {
			spriteIcon.SetSprite("progressIcon");
			spriteIcon.color = new Color(1f, 0.14117648f, 0.7529412f);	// Pink
			textMeshDescription.text = Localization.GetText("ContaminatedKey");
			textMeshDescription.color = new Color(1f, 0.14117648f, 0.7529412f);	// Pink
		}
		
		// The status line is hidden too; ShowStatus and StatusEffect reveal it later.
		spriteIcon.gameObject.SetActive(false);
		textMeshDescription.gameObject.SetActive(false);
	}
	
	private void ShowChecklist () {
		StartCoroutine("ShowInfo");
	}
	
	/// <summary>
	/// Timing for three objectives: rows appear at 0.5, 0.9 and 1.3 s after the start, and the
	/// status follows at 2.3 s.
	/// </summary>
	private IEnumerator ShowInfo () {
		int total = objectives.Length;
		
		yield return new WaitForSeconds(.1f);

		int i = 0; 
		while (i < total) {
			yield return new WaitForSeconds(.4f);
			GameObject gameObjectIcon = checkList[i].transform.FindChild("Icon").gameObject;
			GameObject gameObjectDescription = checkList[i].transform.FindChild("Description").gameObject;
			gameObjectIcon.SetActive(true);
			// Plays the icon's default clip. The sound that follows depends on whether that
			// objective is Complete.
			gameObjectIcon.GetComponent<Animation>().Play();
			gameObjectDescription.SetActive(true);
			
			if (objectives[i].objectiveStatus == ObjectiveStatus.Complete) {
				GameAudio.SFXPlay(GameAudio.SfxObjectiveComplete, false, 0.8f);
			}
			else {
				GameAudio.SFXPlay(GameAudio.SfxObjectiveIncomplete, false, 0.8f);
			}
			
			i++;
		}

		yield return new WaitForSeconds(1f);
		
		// Status and feedback sounds
		ShowStatus();
	}
	
	private void ShowStatus () {
		GameObject icon = status.transform.FindChild("Icon").gameObject;
		
		icon.SetActive(true);
		StartCoroutine("StatusEffect");
	}
	
	/// <summary>
	/// The text appears 0.5 s after the icon, together with the results sound. It stays 0.1 s, then
	/// blinks off and on twice in 0.05 s steps, and 0.5 s later the end menu follows.
	/// </summary>
	private IEnumerator StatusEffect () {
		GameObject statusText = status.transform.FindChild("StatusText").gameObject;
		
		yield return new WaitForSeconds(.5f);
		
		statusText.SetActive(true);
		GameAudio.SFXPlay(GameAudio.SfxObjectivesResults, false, 0.8f);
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
		
	/// <summary>
	/// EndMenu is found as a sibling under this object's parent. Its default animation plays
	/// together with the resize clip picked in AdjustList.
	/// </summary>
	private void ShowEndMenu () {
		transform.parent.FindChild("EndMenu").GetComponent<Animation>().Play();
		
		list.GetComponent<Animation>().Play(objectivesListResizeAnimation);
		
		// KeyPass gets its ShowKeyPass message half a second after the end menu starts.
		Invoke("ShowKeyPass", 0.5f);
	}
	
	private void ShowKeyPass () {
		transform.parent.FindChild("EndMenu").FindChild("KeyPass").SendMessage("ShowKeyPass");
	}
	
	/// <summary>
	/// Returns the list to the same per-count position AdjustList set, and to unit scale. The
	/// status position and the stored clip name are not touched.
	/// </summary>
	private void SetRestart () {
		switch(objectives.Length) {
			case 1:
				list.transform.localPosition = new Vector3 (0, -3.5f, 0);
				break;
			case 2:
				list.transform.localPosition = new Vector3 (0, -3f, 0);
				break;
			case 3:
				list.transform.localPosition = new Vector3 (0, -2.25f, 0);
				break;
			case 4:
				list.transform.localPosition = new Vector3 (0, -1.5f, 0);
				break;
			case 5:
				list.transform.localPosition = new Vector3 (0, -0.75f, 0);
				break;
			case 6:
				list.transform.localPosition = new Vector3 (0, 0, 0);
				break;
		}
		list.transform.localScale = new Vector3(1,1,1);
	}
}

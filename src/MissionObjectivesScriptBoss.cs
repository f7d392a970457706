/*
 * Builds the objectives panel shown at mission start. It reads the ObjectiveScript components on
 * the MissionManager object, shows one row per objective with an icon for its type and a localized
 * description, and spaces the rows by how many there are. Start also shows the game-menu
 * background. While the shared status is playing, an Action1 press, any touch or a click on the
 * panel hides both the panel and the background. UpdateInfo switches each icon between its done
 * and not-done sprite using the manager's objective status.
 */
using UnityEngine;

public class MissionObjectivesScriptBoss : MonoBehaviour {
	
	private GameObject missionManager;
	/// <summary>
	/// Index i in this array pairs with row checkList[i], the manager's localizedDescription[i] and
	/// status entry i.
	/// </summary>
	ObjectiveScript[] objectives;
	private GameObject backgroundGameMenu;
	private GameObject list;
	private GameObject missionText;
	private GameObject objectivesText;
	private GameObject[] checkList;
	private GameObject playText;
	private bool isVisible;
	
	private void Start () {
		missionManager = GameObject.Find("MissionManager");
		objectives = missionManager.GetComponents<ObjectiveScript>();
		// Found by the path Cameras/CameraInterface/BackgroundGameMenu and shown behind the list.
		// HideObjectives turns it off again.
		backgroundGameMenu = GameObject.Find ("Cameras").transform.FindChild ("CameraInterface").transform.FindChild ("BackgroundGameMenu").gameObject;
		backgroundGameMenu.SetActive (true);
		list = transform.FindChild("List").gameObject;
		missionText = list.transform.FindChild("MissionText").gameObject;
		missionText.GetComponent<tk2dTextMesh>().text = Localization.GetText("MissionKey") + " " + GlobalVariables.Zone + "-" + GlobalVariables.Mission;
		objectivesText = list.transform.FindChild("ObjectivesText").gameObject;
		objectivesText.GetComponent<tk2dTextMesh>().text = Localization.GetText("ObjectivesKey") + ":";
		checkList = new GameObject[6];
		checkList[0] = list.transform.FindChild("Objective1").gameObject;
		checkList[1] = list.transform.FindChild("Objective2").gameObject;
		checkList[2] = list.transform.FindChild("Objective3").gameObject;
		checkList[3] = list.transform.FindChild("Objective4").gameObject;
		checkList[4] = list.transform.FindChild("Objective5").gameObject;
		checkList[5] = list.transform.FindChild("Objective6").gameObject;
		playText = list.transform.FindChild("PlayText").gameObject;
		playText.GetComponent<tk2dTextMesh>().text = Localization.GetText("StartPlayKey");
		// Both calls depend on objectives and checkList being filled in above.
		AdjustList();
		LoadInfo();
		list.SetActive(true);
		isVisible = true;
	}
	
	private void Update () {
		if(MissionManagerScript.missionStatus == MissionStatus.isPlaying){
			// The isVisible check means a held button or touch hides the panel only once. After
			// that, input here does nothing.
			if(GameControl.isButtonDown("Action1") || Input.touchCount > 0){
				if(isVisible){
					HideObjectives();
				}
			}
		}
	}
	
	private void OnMouseDown(){
		if(isVisible){
			HideObjectives();
		}
	}
	
	private void ShowObjectives(){
		UpdateInfo();
		// When the panel is shown again, the mission title and play prompt stay off, leaving the
		// objectives heading and rows with fresh icons from UpdateInfo.
		missionText.SetActive(false);
		playText.SetActive(false);
		list.SetActive(true);
		isVisible = true;
		GetComponent<Collider2D>().enabled = false;
	}
	
	private void HideObjectives(){
		// Disabling the collider stops further clicks from reaching OnMouseDown once the panel is
		// hidden.
		GetComponent<Collider2D>().enabled = false;
		backgroundGameMenu.SetActive(false);
		list.SetActive(false);
		isVisible = false;
	}
	
	private void AdjustList(){
		// All six rows are hidden, then the first objectives.Length rows are shown again.
		// checkList has six slots, so this depends on the mission having at most six objectives.
		for(int i = 0; i < 6; i++){
			checkList[i].SetActive(false);
		}
		for(int i = 0; i < objectives.Length; i++){
			checkList[i].SetActive(true);
		}
		// Rows sit 1 unit apart. From four objectives up, the block is centered on y = 0: for 4,
		// the title is at 3, the heading at 2, the rows at 1, 0, -1 and -2, and the prompt at -3.
		// Counts 1 to 3 keep the title at 2.5, and any other count keeps the scene's positions.
		switch(objectives.Length){
		case 1:
			missionText.transform.localPosition = new Vector2(0,2.5f);
			objectivesText.transform.localPosition = new Vector2(0,1.5f);
			checkList[0].transform.localPosition = new Vector2(0,0.5f);
			playText.transform.localPosition = new Vector2(0,-2f);
			break;
		case 2:
			missionText.transform.localPosition = new Vector2(0,2.5f);
			objectivesText.transform.localPosition = new Vector2(0,1.5f);
			checkList[0].transform.localPosition = new Vector2(0,0.5f);
			checkList[1].transform.localPosition = new Vector2(0,-0.5f);
			playText.transform.localPosition = new Vector2(0,-2f);
			break;
		case 3:
			missionText.transform.localPosition = new Vector2(0,2.5f);
			objectivesText.transform.localPosition = new Vector2(0,1.5f);
			checkList[0].transform.localPosition = new Vector2(0,0.5f);
			checkList[1].transform.localPosition = new Vector2(0,-0.5f);
			checkList[2].transform.localPosition = new Vector2(0,-1.5f);
			playText.transform.localPosition = new Vector2(0,-2.5f);
			break;
		case 4:
			missionText.transform.localPosition = new Vector2(0,3f);
			objectivesText.transform.localPosition = new Vector2(0,2f);
			checkList[0].transform.localPosition = new Vector2(0,1f);
			checkList[1].transform.localPosition = new Vector2(0,0f);
			checkList[2].transform.localPosition = new Vector2(0,-1f);
			checkList[3].transform.localPosition = new Vector2(0,-2f);
			playText.transform.localPosition = new Vector2(0,-3f);
			break;
		case 5:
			missionText.transform.localPosition = new Vector2(0,3.5f);
			objectivesText.transform.localPosition = new Vector2(0,2.5f);
			checkList[0].transform.localPosition = new Vector2(0,1.5f);
			checkList[1].transform.localPosition = new Vector2(0,0.5f);
			checkList[2].transform.localPosition = new Vector2(0,-0.5f);
			checkList[3].transform.localPosition = new Vector2(0,-1.5f);
			checkList[4].transform.localPosition = new Vector2(0,-2.5f);
			playText.transform.localPosition = new Vector2(0,-3.5f);
			break;
		case 6:
			missionText.transform.localPosition = new Vector2(0,4f);
			objectivesText.transform.localPosition = new Vector2(0,3f);
			checkList[0].transform.localPosition = new Vector2(0,2f);
			checkList[1].transform.localPosition = new Vector2(0,1f);
			checkList[2].transform.localPosition = new Vector2(0,0f);
			checkList[3].transform.localPosition = new Vector2(0,-1f);
			checkList[4].transform.localPosition = new Vector2(0,-2f);
			checkList[5].transform.localPosition = new Vector2(0,-3f);
			playText.transform.localPosition = new Vector2(0,-4f);
			break;
		default:
			break;
		}
	}
	
	private void LoadInfo(){
		int objLength = objectives.Length;
		for(int i = 0; i < objLength; i++){
			tk2dSprite icon = checkList[i].transform.FindChild("Icon").GetComponent<tk2dSprite>();
			// Each row starts with the not-done (_no) icon for its type. A type outside these five
			// cases leaves the icon unchanged.
			switch(objectives[i].objectType){
			case ObjectType.Enemy:
				icon.SetSprite("enemiesObjective_no");
				break;
			case ObjectType.Health:
				icon.SetSprite("healthObjective_no");
				break;
			case ObjectType.Place:
				icon.SetSprite("placesObjective_no");
				break;
			case ObjectType.PowerUp:
				icon.SetSprite("powerObjective_no");
				break;
			case ObjectType.TrashItem:
				icon.SetSprite("trashObjective_no");
				break;
			}
			tk2dTextMesh description = checkList[i].transform.FindChild("Description").GetComponent<tk2dTextMesh>();
			description.text = missionManager.GetComponent<MissionManagerScript>().localizedDescription[i];
		}
	}
	
	private void UpdateInfo(){
		int objLength = objectives.Length;
		for(int i = 0; i < objLength; i++){
			tk2dSprite icon = checkList[i].transform.FindChild("Icon").GetComponent<tk2dSprite>(); 
			// Status entry i picks between the _yes and _no sprite for objective i's type.
			ObjectiveStatus[] objStatus = missionManager.GetComponent<MissionManagerScript>().GetObjectiveStatus();
			switch(objectives[i].objectType){
			case ObjectType.Enemy:
				if(objStatus[i] == ObjectiveStatus.Complete){
					icon.SetSprite("enemiesObjective_yes");
				}else{
					icon.SetSprite("enemiesObjective_no");
				}
				break;
			case ObjectType.Health:
				if(objStatus[i] == ObjectiveStatus.Complete){
					icon.SetSprite("healthObjective_yes");
				}else{
					icon.SetSprite("healthObjective_no");
				}
				break;
			case ObjectType.Place:
				if(objStatus[i] == ObjectiveStatus.Complete){
					icon.SetSprite("placesObjective_yes");
				}else{
					icon.SetSprite("placesObjective_no");
				}
				break;
			case ObjectType.PowerUp:
				if(objStatus[i] == ObjectiveStatus.Complete){
					icon.SetSprite("powerObjective_yes");
				}else{
					icon.SetSprite("powerObjective_no");
				}
				break;
			case ObjectType.TrashItem:
				if(objStatus[i] == ObjectiveStatus.Complete){
					icon.SetSprite("trashObjective_yes");
				}else{
					icon.SetSprite("trashObjective_no");
				}
				break;
			}
		}
	}
}

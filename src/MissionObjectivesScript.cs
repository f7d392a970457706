/*
 * Builds the mission briefing panel shown when a level starts. It lists up to six objectives taken
 * from the ObjectiveScript components on the MissionManager object, with an icon per objective
 * type and a description read from a per-zone, per-language XML resource. Start finds the panel
 * children and lays them out for the objective count with AdjustList. It then fills icons and
 * texts with LoadInfo, which first has loadObjectivesDescription fill strObjDescription. While the
 * mission is playing, an Action1 press, any touch or a click on this object hides the panel and
 * its menu background. ShowObjectives brings the list back with icons updated from the mission
 * manager's completion status.
 */
using UnityEngine;
using System.Xml;

public class MissionObjectivesScript : MonoBehaviour {
	/// <summary>
	/// Found by name in Start. It supplies the objective components, the zone and mission numbers
	/// for the XML lookup, and, in UpdateInfo, the objective status array.
	/// </summary>
	private GameObject missionManager;
	/// <summary>
	/// The order of this array sets the row order: objective i goes to checkList[i], to
	/// strObjDescription[i] and to status entry i.
	/// </summary>
	private ObjectiveScript[] objectives;
	/// <summary>
	/// One slot per objective, filled from the XML by loadObjectivesDescription; a slot whose
	/// objectiveNDesc element is not found stays null.
	/// </summary>
	private string[] strObjDescription;
	private GameObject backgroundGameMenu;
	private GameObject list;
	private GameObject missionText;
	private GameObject objectivesText;
	/// <summary>
	/// Six fixed row objects under List; only the first objectives.Length of them are switched on.
	/// </summary>
	private GameObject[] checkList;
	private GameObject playText;
	private string[] objectivesDescription;
	/// <summary>
	/// Overwritten in Start with the system language name, e.g. "Spanish", which becomes the suffix
	/// of the XML resource name.
	/// </summary>
	private string strLanguage = "English";
	
	/// <summary>
	/// True while the list is shown; Update and OnMouseDown check it so a hide runs once per
	/// showing.
	/// </summary>
	private bool isVisible;
	
	
	// Use this for initialization
	private void Start () {
		strLanguage = Application.systemLanguage.ToString();

		missionManager = GameObject.Find("MissionManager");
		
		objectives = missionManager.GetComponents<ObjectiveScript>();
		// Allocated before LoadInfo runs, so loadObjectivesDescription has slots to write into.
		strObjDescription = new string[objectives.Length];
		
		backgroundGameMenu = GameObject.Find("Cameras").transform.FindChild("CameraInterface").transform.FindChild("BackgroundGameMenu").gameObject;
		backgroundGameMenu.SetActive(true);
		
		list = transform.FindChild("List").gameObject;
		missionText = list.transform.FindChild("MissionText").gameObject;
		// The text is the MissionKey string, a space, then zone and mission joined by a dash, so
		// zone 2 mission 3 ends in "2-3". These numbers come from GlobalVariables, not from the
		// mission manager used for the XML lookup.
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
		
		// AdjustList needs checkList filled and LoadInfo needs strObjDescription allocated, so
		// both calls come after the lookups above.
		AdjustList();
		LoadInfo();
		
		list.SetActive(true);
		isVisible = true;
		
		// In this one scene the briefing is built but then everything, background included, is
		// switched off at once, so none of it is seen.
		if (Application.loadedLevelName == "Level_5_10_3 R") { // Final Level
			backgroundGameMenu.SetActive(false);
			list.SetActive(false);
			
			missionText.SetActive(false);
			objectivesText.SetActive(false);
			checkList[0].SetActive(false);
			checkList[1].SetActive(false);
			checkList[2].SetActive(false);
			checkList[3].SetActive(false);
			checkList[4].SetActive(false);
			checkList[5].SetActive(false);
			playText.SetActive(false);
		}
	}
	
	// Update is called once per frame
	private void Update () {
		// Hiding is only accepted while the mission status is isPlaying; input in any other state
		// leaves the panel up.
		if (MissionManagerScript.missionStatus == MissionStatus.isPlaying) {
			// Any touch counts, not only one on the panel, so the first tap anywhere hides it.
			if (GameControl.isButtonDown("Action1") || Input.touchCount > 0) {
				if (isVisible) {				
					HideObjectives();
				}
			}
		}
	}
	
	/// <summary>
	/// Unity sends this when the pointer is pressed on this object's collider. It stops arriving
	/// once HideObjectives or ShowObjectives has disabled the Collider2D.
	/// </summary>
	private void OnMouseDown () {
		if (isVisible) {
			HideObjectives();
		}
	}
	
	/// <summary>
	/// Reopens the list with icons refreshed from the current status. The mission header and play
	/// prompt are turned off so only the objectives show, and the menu background is not
	/// reactivated here.
	/// </summary>
	private void ShowObjectives () {
		UpdateInfo();
		
		missionText.SetActive(false);
		playText.SetActive(false);
		list.SetActive(true);
		isVisible = true;
		
		GetComponent<Collider2D>().enabled = false;
	}
	
	private void HideObjectives () {
		// With the collider off, later clicks no longer reach OnMouseDown.
		GetComponent<Collider2D>().enabled = false;
		
		backgroundGameMenu.SetActive(false);
		list.SetActive(false);
		isVisible = false;
	}
	
	/// <summary>
	/// Rows are spaced one unit apart and the block is centred by count. For four objectives the
	/// header sits at y 3, the Objectives title at 2, rows at 1, 0, -1 and -2, and the play prompt
	/// at -3. A count of zero matches no case and leaves the scene positions.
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
		switch (objectives.Length) {
			// One and two objectives share the same top positions and a play prompt at -2. From
			// three on, the block grows by half a unit at each end per extra row.
			case 1:
				missionText.transform.localPosition = new Vector2(0f, 2.5f);
				objectivesText.transform.localPosition = new Vector2(0f, 1.5f);
				checkList[0].transform.localPosition = new Vector2(0f, 0.5f);
				playText.transform.localPosition = new Vector2(0f, -2f);
				break;
			case 2:
				missionText.transform.localPosition = new Vector2(0f, 2.5f);
				objectivesText.transform.localPosition = new Vector2(0f, 1.5f);
				checkList[0].transform.localPosition = new Vector2(0f, 0.5f);
				checkList[1].transform.localPosition = new Vector2(0f, -0.5f);
				playText.transform.localPosition = new Vector2(0f, -2f);
				break;
			case 3:
				missionText.transform.localPosition = new Vector2(0f, 2.5f);
				objectivesText.transform.localPosition = new Vector2(0f, 1.5f);
				checkList[0].transform.localPosition = new Vector2(0f, 0.5f);
				checkList[1].transform.localPosition = new Vector2(0f, -0.5f);
				checkList[2].transform.localPosition = new Vector2(0f, -1.5f);
				playText.transform.localPosition = new Vector2(0f, -2.5f);
				break;
			case 4:
				missionText.transform.localPosition = new Vector2(0f, 3f);
				objectivesText.transform.localPosition = new Vector2(0f, 2f);
				checkList[0].transform.localPosition = new Vector2(0f, 1f);
				checkList[1].transform.localPosition = new Vector2(0f, 0f);
				checkList[2].transform.localPosition = new Vector2(0f, -1f);
				checkList[3].transform.localPosition = new Vector2(0f, -2f);
				playText.transform.localPosition = new Vector2(0f, -3f);
				break;
			case 5:
				missionText.transform.localPosition = new Vector2(0f, 3.5f);
				objectivesText.transform.localPosition = new Vector2(0f, 2.5f);
				checkList[0].transform.localPosition = new Vector2(0f, 1.5f);
				checkList[1].transform.localPosition = new Vector2(0f, 0.5f);
				checkList[2].transform.localPosition = new Vector2(0f, -0.5f);
				checkList[3].transform.localPosition = new Vector2(0f, -1.5f);
				checkList[4].transform.localPosition = new Vector2(0f, -2.5f);
				playText.transform.localPosition = new Vector2(0f, -3.5f);
				break;
			case 6:
				missionText.transform.localPosition = new Vector2(0f, 4f);
				objectivesText.transform.localPosition = new Vector2(0f, 3f);
				checkList[0].transform.localPosition = new Vector2(0f, 2f);
				checkList[1].transform.localPosition = new Vector2(0f, 1f);
				checkList[2].transform.localPosition = new Vector2(0f, 0f);
				checkList[3].transform.localPosition = new Vector2(0f, -1f);
				checkList[4].transform.localPosition = new Vector2(0f, -2f);
				checkList[5].transform.localPosition = new Vector2(0f, -3f);
				playText.transform.localPosition = new Vector2(0f, -4f);
				break;
		}
	}
	
	/// <summary>
	/// Sets every listed objective to its not-done icon and its XML description. Status is not
	/// consulted here; this is called from Start.
	/// </summary>
	private void LoadInfo () {
		loadObjectivesDescription();
		
		tk2dSprite spriteIcon;
		tk2dTextMesh textMeshDescription;
		
		for (int i = 0, total = objectives.Length; i < total; i++) {
			// Load Icon
			spriteIcon = checkList[i].transform.FindChild("Icon").GetComponent<tk2dSprite>();
			// Each of the five ObjectType values maps to its own _no sprite; any other value
			// leaves the icon as it was.
			switch (objectives[i].objectType) {
				case ObjectType.Enemy:
					spriteIcon.SetSprite("enemiesObjective_no");
					break;
				case ObjectType.Health:
					spriteIcon.SetSprite("healthObjective_no");
					break;
				case ObjectType.Place:
					spriteIcon.SetSprite("placesObjective_no");
					break;
				case ObjectType.PowerUp:
					spriteIcon.SetSprite("powerObjective_no");
					break;
				case ObjectType.TrashItem:
					spriteIcon.SetSprite("trashObjective_no");
					break;
			}
			
			// Load Description
			textMeshDescription = checkList[i].transform.FindChild("Description").GetComponent<tk2dTextMesh>();
			textMeshDescription.text = strObjDescription[i];
		}
	}
	
	/// <summary>
	/// Same type-to-sprite mapping as LoadInfo, but it picks the _yes sprite when entry i of the
	/// mission manager's status array is Complete, and _no otherwise. Descriptions are left
	/// untouched.
	/// </summary>
	private void UpdateInfo () {
		tk2dSprite spriteIcon;
		ObjectiveStatus[] objectiveStatus;
		
		// Fill checkList with correct icon sprite and description
		for (int i = 0, total = objectives.Length; i < total; i++) {
			// Load Icon
			spriteIcon = checkList[i].transform.FindChild("Icon").GetComponent<tk2dSprite>();
			// The array is fetched again on each pass and read by index i, so it is taken to be in
			// the same order as objectives.
			objectiveStatus = missionManager.GetComponent<MissionManagerScript>().GetObjectiveStatus();
			switch (objectives[i].objectType) {
				case ObjectType.Enemy:
					if (objectiveStatus[i] == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("enemiesObjective_yes");
					}
					else {
						spriteIcon.SetSprite("enemiesObjective_no");
					}
					break;
				case ObjectType.Health:
					if (objectiveStatus[i] == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("healthObjective_yes");
					}
					else {
						spriteIcon.SetSprite("healthObjective_no");
					}
					break;
				case ObjectType.Place:
					if (objectiveStatus[i] == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("placesObjective_yes");
					}
					else {
						spriteIcon.SetSprite("placesObjective_no");
					}
					break;
				case ObjectType.PowerUp:
					if (objectiveStatus[i] == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("powerObjective_yes");
					}
					else {
						spriteIcon.SetSprite("powerObjective_no");
					}
					break;
				case ObjectType.TrashItem:
					if (objectiveStatus[i] == ObjectiveStatus.Complete) {
						spriteIcon.SetSprite("trashObjective_yes");
					}
					else {
						spriteIcon.SetSprite("trashObjective_no");
					}
					break;
			}
		}
	}
	
	// This function loads the description of the one mission
	public void loadObjectivesDescription () {
		// Both counters are 1-based to match element names such as mission1 and objective1Desc.
		int missionsCounter = 1;
		int objectivesCounter = 1;
		int levelZone = missionManager.GetComponent<MissionManagerScript>().Zone;
		int levelMission = missionManager.GetComponent<MissionManagerScript>().Mission;
				
		//Create the variable to load the xmlFile
		TextAsset xmlFile = (TextAsset)Resources.Load("XMLData/Zone" + levelZone + "_" + strLanguage);
	
		if (xmlFile == null) // Load English .xml in case of not getting the corresponding XML file.
			xmlFile = (TextAsset)Resources.Load("XMLData/Zone" + levelZone + "_English");
		
		//Load the xml data
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlFile.text);
		
		//Query the xml data
    	XmlNodeList zonesList = xmlDoc.GetElementsByTagName("zone");
		
		//Get all the description of the level
		foreach (XmlNode zonesInfo in zonesList) {
			XmlNodeList missionsList = zonesInfo.ChildNodes;
			
			foreach (XmlNode missionsInfo in missionsList) {
				// missionsCounter counts every child node of every zone and is never reset between
				// zones. The mission is used only when the child at position levelMission is named
				// "mission" plus that same number, and the number is within missionsPerZone.
				if (levelMission == missionsCounter && missionsInfo.Name == "mission" + missionsCounter && missionsCounter <= GlobalVariables.missionsPerZone) {
					XmlNodeList objectivesItemList = missionsInfo.ChildNodes;
					
					// Descriptions are taken in strict order, because the counter only moves on a
					// match. With children objective1Desc, objective3Desc, objective2Desc, the
					// first and third match and objective3Desc is passed over, leaving
					// strObjDescription[2] unset.
					foreach (XmlNode objectivesInfo in objectivesItemList) {
						if (objectivesInfo.Name == "objective" + objectivesCounter + "Desc") {
							strObjDescription[objectivesCounter-1] = objectivesInfo.InnerText;
							objectivesCounter++;
						}
					}
				}
				// Reset after every child, so a matching mission always starts from
				// objective1Desc.
				objectivesCounter = 1;
				missionsCounter++;
			}
		}
	}

}

/*
 * Drives the mission and world-map screens from per-zone XML resources and saved PlayerPrefs
 * progress. Start caches the objective text meshes for every mission slot. loadXMLData and
 * clearDataMissions then fill and reset those slots for one zone. loadAllDataZones walks all five
 * zone files, totals objective and mission progress, and hands each zone's totals to
 * getProgressZone for the map indicators. Both loaders match XML child names by counters
 * (mission1, mission2…, objective1..6), so nodes are only picked up in ascending order. A mission
 * counts as completed at 50 percent or more of its summed objective status; completion, a saved
 * key or the demo build unlock the next mission.
 */
using System;
using System.Xml;
using UnityEngine;

/// <summary>
/// This manager is used to display information and
/// manage the objectives and missions.
/// </summary>
public class DataManager : MonoBehaviour
{
	/// <summary>
	/// Semi-transparent overlay found by name in Start and shown whenever enableWorld disables the
	/// zones.
	/// </summary>
	private SpriteRenderer spTransparent;
	/// <summary>
	/// One array per objective slot (1 to 6), indexed by mission number minus one and filled by
	/// getTextMesh from the scene hierarchy.
	/// </summary>
	private tk2dTextMesh[] obj1 = new tk2dTextMesh[GlobalVariables.missionsPerZone];
	private tk2dTextMesh[] obj2 = new tk2dTextMesh[GlobalVariables.missionsPerZone];
	private tk2dTextMesh[] obj3 = new tk2dTextMesh[GlobalVariables.missionsPerZone];
	private tk2dTextMesh[] obj4 = new tk2dTextMesh[GlobalVariables.missionsPerZone];
	private tk2dTextMesh[] obj5 = new tk2dTextMesh[GlobalVariables.missionsPerZone];
	private tk2dTextMesh[] obj6 = new tk2dTextMesh[GlobalVariables.missionsPerZone];
	/// <summary>
	/// Ten sprites in complete/incomplete pairs, one pair per ObjectType, chosen by setObjectType.
	/// </summary>
	public Sprite[] statusObjective = new Sprite[10];
	/// <summary>
	/// Ten sprites in completed/incomplete pairs, one pair per zone, chosen by setMissionZone.
	/// </summary>
	public Sprite[] statusMission = new Sprite[10];
	public Sprite[] statusProgres = new Sprite[2];
	/// <summary>
	/// The five zone sprites whose colliders enableWorld toggles; all five must be assigned or that
	/// loop throws.
	/// </summary>
	public tk2dSprite[] zones = new tk2dSprite[5];
	/// <summary>
	/// Overwritten in Start with the system language name, which becomes the suffix of the
	/// localized XML resource name.
	/// </summary>
	private string strLanguage = "English";

	void Start()
	{
		// Must run before enableWorld is called, since that method dereferences spTransparent.
		spTransparent = GameObject.Find ("Black_Transparent").GetComponent<SpriteRenderer> ();
		strLanguage = Application.systemLanguage.ToString ();
		// Caches the text meshes up front so loadXMLData and clearDataMissions can index them
		// directly by mission.
		getTextMesh ();
	}

	/// <summary>
	/// Enables the or disable collider to all the zones
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void enableWorld(bool value)
	{
		if (value == false) 
		{
			for (int i = 0; i < 5; i++)
			{
				zones[i].gameObject.GetComponent<Collider2D>().enabled = value;
			}
		}
		else 
		{
			for (int i = 0; i < 5; i++)
			{
				zones[i].gameObject.GetComponent<Collider2D>().enabled = value;
			}
		}

		// The overlay is the inverse of the zones: with zones disabled it covers the world, with
		// them enabled it is hidden.
		spTransparent.GetComponent<Renderer> ().enabled = !value;
	}

	// Load information of one zone
	/// <summary>
	/// Loads the XML data of the zone.
	/// </summary>
	/// <param name="zone">Zone.</param>
	public void loadXMLData(int zone)
	{
		// m and o are the next expected mission and objective numbers; they decide which XML
		// element name is accepted next.
		int m = 1;
		int curStatus = 0;
		int status = 0;
		int o = 1;
		int totalObjectives = 0;

		// The resource name is built from GlobalVariables.Zone, not the zone argument, e.g.
		// "XMLData/Zone2_French"; when that localized asset is missing the English one is loaded
		// instead.
		TextAsset textAsset = (TextAsset)Resources.Load ("XMLData/Zone"+GlobalVariables.Zone+"_"+strLanguage);
		if (textAsset == null)
		{
			textAsset = (TextAsset)Resources.Load ("XMLData/Zone"+GlobalVariables.Zone+"_English");
		}
		XmlDocument xmldoc = new XmlDocument();
		// If the English file is also missing, textAsset is still null and reading its text throws
		// here.
		xmldoc.LoadXml(textAsset.text);
		XmlNodeList node = xmldoc.GetElementsByTagName("zone");
		foreach(XmlNode item in node)
		{
			XmlNodeList nodeMissions = item.ChildNodes;
			foreach(XmlNode missions in nodeMissions)
			{
				// Only the element named "mission"+m is taken, so missions must appear in
				// ascending order; if mission2 came before mission1 in the file, mission2 would be
				// skipped. The bound on m keeps m-1 inside the arrays.
				if(missions.Name == "mission"+m && m <= GlobalVariables.missionsPerZone)
				{
					XmlNodeList objNode = missions.ChildNodes;
					foreach(XmlNode objectives in objNode)
					{
						// Same ordering rule for objectives: objective1Desc must precede
						// objective2Desc, and a seventh objective would be matched but ignored by
						// the switch.
						if(objectives.Name == "objective"+o+"Desc")
						{
							switch (o)
							{
							case 1:
								obj1[m-1].text = objectives.InnerText;
								break;
							case 2:
								obj2[m-1].text = objectives.InnerText;
								break;
							case 3:
								obj3[m-1].text = objectives.InnerText;
								break;
							case 4:
								obj4[m-1].text = objectives.InnerText;
								break;
							case 5:
								obj5[m-1].text = objectives.InnerText;
								break;
							case 6:
								obj6[m-1].text = objectives.InnerText;
								break;
							}
							o++;
						}
					}
					// Reset per mission so each mission's objectives are numbered from 1 again.
					o = 1;
					m++;
				}
			}
		}
		// The second pass restarts both counters from the first mission.
		o = 1; m = 1;

		// Always the English file here, so objective types and unlock state do not depend on which
		// language file exists.
		textAsset = (TextAsset)Resources.Load ("XMLData/Zone"+GlobalVariables.Zone+"_English");
		xmldoc = new XmlDocument();
		xmldoc.LoadXml(textAsset.text);
		node = xmldoc.GetElementsByTagName("zone");
		foreach(XmlNode item in node)
		{
			XmlNodeList nodeMissions = item.ChildNodes;
			foreach(XmlNode missions in nodeMissions)
			{
				if(missions.Name == "mission"+m && m <= GlobalVariables.missionsPerZone)
				{
					// Localized labels for the mission header and the objectives heading are set
					// on every matched mission.
					GameObject.Find ("Missions").transform.FindChild(m.ToString()).FindChild("MissionText").GetComponent<tk2dTextMesh>().text = Localization.GetText("MissionKey");
					GameObject.Find ("Missions").transform.FindChild(m.ToString()).FindChild("Objectives").FindChild("ObjectivesText").GetComponent<tk2dTextMesh>().text = Localization.GetText("ObjectivesKey")+":";
					XmlNodeList objNode = missions.ChildNodes;
					foreach(XmlNode objectives in objNode)
					{
						// Objective types are matched by the same ordered counter, using the
						// ObjectType elements instead of Desc.
						if(objectives.Name == "objective"+o+"ObjectType")
						{
							switch (o)
							{
							case 1:
								// The status key combines version prefix, the zone argument,
								// mission and objective, e.g. prefix+"Z1M2O3S"; an unsaved key
								// reads as 0.
								curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+zone+"M"+m+"O"+o+"S");
								obj1[m-1].GetComponentInChildren<SpriteRenderer>().sprite = setObjectType(objectives.InnerText, curStatus);								
								// status accumulates the raw stored integers, which getPercentage
								// later divides by the objective count.
								status += curStatus;
								totalObjectives++;
								o++;
								break;
							case 2:
								curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+zone+"M"+m+"O"+o+"S");
								obj2[m-1].GetComponentInChildren<SpriteRenderer>().sprite = setObjectType(objectives.InnerText, curStatus);
								status += curStatus;
								totalObjectives++;
								o++;
								break;
							case 3:
								curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+zone+"M"+m+"O"+o+"S");
								obj3[m-1].GetComponentInChildren<SpriteRenderer>().sprite = setObjectType(objectives.InnerText, curStatus);
								status += curStatus;
								totalObjectives++;
								o++;
								break;
							case 4:
								curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+zone+"M"+m+"O"+o+"S");
								obj4[m-1].GetComponentInChildren<SpriteRenderer>().sprite = setObjectType(objectives.InnerText, curStatus);
								status += curStatus;
								totalObjectives++;
								o++;
								break;
							case 5:
								curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+zone+"M"+m+"O"+o+"S");
								obj5[m-1].GetComponentInChildren<SpriteRenderer>().sprite = setObjectType(objectives.InnerText, curStatus);
								status += curStatus;
								totalObjectives++;
								o++;
								break;
							case 6:
								curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+zone+"M"+m+"O"+o+"S");
								obj6[m-1].GetComponentInChildren<SpriteRenderer>().sprite = setObjectType(objectives.InnerText, curStatus);
								status += curStatus;
								totalObjectives++;
								o++;
								break;
							}
						}
					}
					// The K key uses GlobalVariables.Zone; a stored 1 lets the next mission unlock
					// even when the objective percentage is below 50.
					int isComplemeted = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+GlobalVariables.Zone+"M"+m+"K");
					// Example: stored statuses 1, 1 and 0 over three objectives give 200/3 = 66,
					// so the mission shows its completed sprite and unlocks m+1.
					if (getPercentage(status, totalObjectives) >= 50)
					{
						GameObject.Find ("Missions").transform.Find (m.ToString()).GetComponentInChildren<SpriteRenderer>().sprite = setMissionZone(GlobalVariables.Zone, true);
						unlockNextMission(m+1);
					}
					else
					{
						GameObject.Find ("Missions").transform.Find (m.ToString()).GetComponentInChildren<SpriteRenderer>().sprite = setMissionZone(GlobalVariables.Zone, false);
						if(isComplemeted == 1 || GamePlay.version == Version.DEMO)
						{
							unlockNextMission(m+1);
						}
					}

					// Counters reset so the next mission's percentage is not mixed with this
					// one's.
					totalObjectives = 0; status = 0; o = 1;
					m++;
				}
			}
		}

	}
	/// <summary>
	/// Resets every mission slot to blank text and an empty but visible status icon, and relocks
	/// missions 2 onward; mission 1 is never relocked.
	/// </summary>
	public void clearDataMissions()
	{
		for (int i = 0; i < GlobalVariables.missionsPerZone; i++)
		{
			obj1[i].text = string.Empty;
			obj2[i].text = string.Empty;
			obj3[i].text = string.Empty;
			obj4[i].text = string.Empty;
			obj5[i].text = string.Empty;
			obj6[i].text = string.Empty;

			obj1[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().sprite = null;
			obj1[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().enabled = true;
			obj2[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().sprite = null;
			obj2[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().enabled = true;
			obj3[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().sprite = null;
			obj3[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().enabled = true;
			obj4[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().sprite = null;
			obj4[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().enabled = true;
			obj5[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().sprite = null;
			obj5[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().enabled = true;
			obj6[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().sprite = null;
			obj6[i].transform.Find("status").GetComponentInChildren<SpriteRenderer>().enabled = true;
			// Index i+2 is the mission after slot i, so the last slot has no successor to lock.
			if (i<GlobalVariables.missionsPerZone-1)
			{
				GameObject.Find ("Missions").transform.Find (""+(i+2)).transform.Find ("locked").GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
	/// <summary>
	/// Example: " Pick up all the bottles " becomes "Pick up all \nthe bottles ", with a newline
	/// before the fourth word and a space after every word; three words or fewer come back trimmed
	/// only. Consecutive spaces count as empty words in the split.
	/// </summary>
	private string formatText(string text)
	{
		string newText = text.Trim ();
		int wordCount = newText.Split (' ').Length;
		if (wordCount > 3) 
		{
			string[] words = newText.Split (' ');
			newText = string.Empty;
			for (int i = 0; i < words.Length; i++)
			{
				if (i == 3)
				{
					words[i] = "\n"+words[i];
				}
				newText += words[i]+" ";
			}
		}
		return newText;
	}
	// Load information of all the zones
	public void loadAllDataZones()
	{	
		// m and o are ordered counters as in loadXMLData; per-mission sums roll up into per-zone
		// totals for getProgressZone.
		int m = 1;
		int curStatus = 0;
		int status = 0;
		int o = 1;
		// The zone objective totals are reset at the top of each zone iteration; the mission and
		// key counts are reset after getProgressZone.
		int totalObjectivesCompleted = 0;
		int totalObjectivesInZone = 0;
		int totalMissionCompleted = 0;
		int totalObjectives = 0;
		int totalKeys = 0;
		//get information zones
		for (int i = 1; i<=5; i++)
		{
			// The zone number comes from the loop here, so files Zone1 to Zone5 are all read, with
			// the same English fallback.
			TextAsset textAsset = (TextAsset)Resources.Load ("XMLData/Zone"+i+"_"+strLanguage);
			if (textAsset == null)
			{
				textAsset = (TextAsset)Resources.Load ("XMLData/Zone"+i+"_English");
			}
			totalObjectivesInZone = 0;
			totalObjectivesCompleted = 0;
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.LoadXml(textAsset.text);
			XmlNodeList node = xmldoc.GetElementsByTagName("zone");
			
			foreach(XmlNode item in node)
			{
				XmlNodeList nodeMissions = item.ChildNodes;
				foreach(XmlNode missions in nodeMissions)
				{
					if(missions.Name == "mission"+m && m <= GlobalVariables.missionsPerZone)
					{
						XmlNodeList objNode = missions.ChildNodes;
						foreach(XmlNode objectives in objNode)
						{
							// Objectives are counted by their Desc elements here, so an objective
							// without a Desc element is not counted toward progress.
							if(objectives.Name == "objective"+o+"Desc")
							{
								switch (o)
								{
								case 1:
									curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+i+"M"+m+"O"+o+"S");
									status += curStatus;
									totalObjectives++;
									o++;
									break;
								case 2:
									curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+i+"M"+m+"O"+o+"S");
									status += curStatus;
									totalObjectives++;
									o++;
									break;
								case 3:
									curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+i+"M"+m+"O"+o+"S");
									status += curStatus;
									totalObjectives++;
									o++;
									break;
								case 4:
									curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+i+"M"+m+"O"+o+"S");
									status += curStatus;
									totalObjectives++;
									o++;
									break;
								case 5:
									curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+i+"M"+m+"O"+o+"S");
									status += curStatus;
									totalObjectives++;
									o++;
									break;
								case 6:
									curStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+i+"M"+m+"O"+o+"S");
									status += curStatus;
									totalObjectives++;
									o++;
									break;
								}
							}
						}
						// A saved key of 1 counts toward totalKeys, which getProgressZone compares
						// with missionsPerZone to unlock the next zone.
						int isComplemeted = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+i+"M"+m+"K");
						if (isComplemeted == 1)
						{
							totalKeys++;
						}
						// Same 50 percent rule as loadXMLData; e.g. 1 of 3 objectives gives 33 and
						// the mission is not counted.
						if (getPercentage(status, totalObjectives) >= 50)
						{
							totalMissionCompleted++;
						}
						m++;
						o = 1;
						totalObjectivesInZone+=totalObjectives;
						totalObjectives = 0;
						totalObjectivesCompleted += status;
						status = 0;
					}
				}
			}
			// Called once per zone with that zone's totals before the counters are reset for the
			// next file.
			getProgressZone(i, totalMissionCompleted, totalObjectivesCompleted, totalObjectivesInZone, totalKeys);
			m = 1; totalMissionCompleted = 0; totalKeys = 0;
		}
		
	}

	/// <summary>
	/// Requires the scene path Missions/&lt;n&gt;/Objectives/Obj1..Obj6 for n from 1 to
	/// missionsPerZone; a missing child makes Find return null and the chained call throw.
	/// </summary>
	private void getTextMesh()
	{
		for (int i = 0; i < GlobalVariables.missionsPerZone; i++)
		{
			obj1[i] = GameObject.Find ("Missions").transform.Find (""+(i+1)).transform.Find("Objectives").transform.Find("Obj1").GetComponent<tk2dTextMesh>();
			obj2[i] = GameObject.Find ("Missions").transform.Find (""+(i+1)).transform.Find("Objectives").transform.Find("Obj2").GetComponent<tk2dTextMesh>();
			obj3[i] = GameObject.Find ("Missions").transform.Find (""+(i+1)).transform.Find("Objectives").transform.Find("Obj3").GetComponent<tk2dTextMesh>();
			obj4[i] = GameObject.Find ("Missions").transform.Find (""+(i+1)).transform.Find("Objectives").transform.Find("Obj4").GetComponent<tk2dTextMesh>();
			obj5[i] = GameObject.Find ("Missions").transform.Find (""+(i+1)).transform.Find("Objectives").transform.Find("Obj5").GetComponent<tk2dTextMesh>();
			obj6[i] = GameObject.Find ("Missions").transform.Find (""+(i+1)).transform.Find("Objectives").transform.Find("Obj6").GetComponent<tk2dTextMesh>();
		}
	}
	// This method change the sprite of the mission depending on the current zone
	private Sprite setMissionZone(int zone, bool completed)
	{
		// Zone n maps to statusMission[2n-2] when completed and [2n-1] otherwise, e.g. zone 3
		// incomplete gives index 5; zones outside 1 to 5 return null.
		Sprite mySprite = null;
		switch(zone)
		{
		case 1:
			
			if (completed == true)
			{
				mySprite = statusMission[0];
			}
			else 
			{
				mySprite = statusMission[1];
			}
			break;
		case 2:
			if (completed == true)
			{
				mySprite = statusMission[2];
			}
			else 
			{
				mySprite = statusMission[3];
			}
			break;
		case 3:
			if (completed == true)
			{
				mySprite = statusMission[4];
			}
			else 
			{
				mySprite = statusMission[5];
			}
			break;
		case 4:
			if (completed == true)
			{
				mySprite = statusMission[6];
			}
			else 
			{
				mySprite = statusMission[7];
			}
			break;
		case 5:
			if (completed == true)
			{
				mySprite = statusMission[8];
			}
			else 
			{
				mySprite = statusMission[9];
			}
			break;
		}

		return mySprite;
	}
	/// <summary>
	/// Integer percentage truncated toward zero, e.g. 2 of 3 gives 66; zero objectives returns 0
	/// instead of dividing.
	/// </summary>
	private int getPercentage(int totalCompleted, int totalObjectives)
	{
		if (totalObjectives == 0)
		{
			return 0;
		}
		int percentage = (totalCompleted * 100) / totalObjectives;
		return percentage;
	}
	private void unlockNextMission(int missionNumber)
	{
		// Numbers past the last mission are ignored, so the final mission unlocks nothing.
		if (missionNumber <= GlobalVariables.missionsPerZone) 
		{
			// In the demo only missions up to levelsUnlocked are opened; higher ones are
			// explicitly relocked.
			if (GamePlay.version == Version.DEMO) 
			{
				if (missionNumber <= GlobalVariables.levelsUnlocked) 
				{
					GameObject.Find ("Missions").transform.Find ("" + missionNumber).transform.Find ("locked").GetComponent<SpriteRenderer> ().enabled = false;
				} 
				else 
				{
					GameObject.Find ("Missions").transform.Find ("" + missionNumber).transform.Find ("locked").GetComponent<SpriteRenderer> ().enabled = true;
				}
			} 
			else 
			{
				GameObject.Find ("Missions").transform.Find ("" + missionNumber).transform.Find ("locked").GetComponent<SpriteRenderer> ().enabled = false;
			}
		}
	}

	private void getProgressZone(int zone,int nMissionsComp, int completedObjectives, int totalObjectives, int totalKeys)
	{
		// Integer percentage of completed objectives in the zone, e.g. 7 of 12 gives 58 and
		// selects the cleaningIndicator_40 sprite.
		int percentage = (completedObjectives*100)/totalObjectives;
		SpriteRenderer sr = GameObject.Find("World").transform.Find("ZoneIndicator").transform.Find(""+zone).transform.Find("indicator").transform.Find("progress").GetComponent<SpriteRenderer>();
		tk2dTextMesh newText = GameObject.Find("World").transform.Find("ZoneIndicator").transform.Find(""+zone).transform.Find("txtPercentage").GetComponent<tk2dTextMesh>();
		GameObject.Find ("World").transform.Find ("ZoneIndicator").FindChild (zone.ToString ()).FindChild("Text").GetComponent<tk2dTextMesh> ().text = Localization.GetText ("ZoneKey") + " " + zone.ToString();
		// Every band clears txtPercentage; a negative percentage matches no band and leaves the
		// sprite unchanged.
		if (percentage >= 0 && percentage < 20) 
		{
			sr.sprite = Resources.Load<Sprite>("Missions/ZonesMission/cleaningIndicator_0");
			newText.text = string.Empty;
		}
		else if (percentage >= 20 && percentage < 40)
		{
			sr.sprite = Resources.Load<Sprite>("Missions/ZonesMission/cleaningIndicator_20");
			newText.text = string.Empty;
		}
		else if (percentage >= 40 && percentage < 60)
		{
			sr.sprite = Resources.Load<Sprite>("Missions/ZonesMission/cleaningIndicator_40");
			newText.text = string.Empty;
		}
		else if (percentage >= 60 && percentage < 80)
		{
			sr.sprite = Resources.Load<Sprite>("Missions/ZonesMission/cleaningIndicator_60");
			newText.text = string.Empty;
		}
		else if (percentage >= 80 && percentage <= 99)
		{
			sr.sprite = Resources.Load<Sprite>("Missions/ZonesMission/cleaningIndicator_80");
			newText.text = string.Empty;
		}
		else if (percentage >= 100)
		{
			sr.sprite = Resources.Load<Sprite>("Missions/ZonesMission/cleaningIndicator_100");
			newText.text = string.Empty;
		}

		// When every mission in the zone counts as completed, the zone's sprite is switched to a
		// fixed sprite id chosen per zone.
		if(nMissionsComp == GlobalVariables.missionsPerZone)
		{
			int index = 0;
			switch (zone) 
			{
				case 1:
					index = 7;
					break;
				case 2:
					index = 14;
					break;
				case 3:
					index = 8;
					break;
				case 4:
					index = 5;
					break;
				case 5:
					index = 12;
					break;
			}
			GameObject.Find ("World").transform.Find ("ZoneIndicator").transform.Find("" + zone).transform.Find("" + zone).GetComponent<tk2dSprite>().spriteId = index;
		}
		// The next zone's lock is hidden when all missions are completed or all carry a saved key;
		// zone 5 has no next zone.
		if (nMissionsComp == GlobalVariables.missionsPerZone || totalKeys == GlobalVariables.missionsPerZone)
		{
			if (zone != 5) 
			{
				GameObject.Find("World").transform.Find("Locked").transform.Find("Zone"+(zone+1)).GetComponent<SpriteRenderer>().GetComponent<Renderer>().enabled = false;
			}
		}
		// The demo build opens every zone's successor regardless of progress.
		if (GamePlay.version == Version.DEMO && zone != 5) 
		{
			GameObject.Find("World").transform.Find("Locked").transform.Find("Zone"+(zone+1)).GetComponent<SpriteRenderer>().GetComponent<Renderer>().enabled = false;
		}

	}

	// This function change the sprite of the objectives depending to the type of objective
	private Sprite setObjectType (string text, int status)
	{
		// Enum.Parse is case-sensitive and throws for text that is not an ObjectType name; types
		// not listed in the switch return null.
		Sprite newSprite = null;
		ObjectType type = (ObjectType) Enum.Parse (typeof(ObjectType), text);
		// The stored integer is cast to ObjectiveStatus without a range check; anything other than
		// Complete takes the incomplete sprite.
		ObjectiveStatus curobjective = (ObjectiveStatus)status;
		// Each type has a pair in statusObjective, the even index for Complete and the next odd
		// one otherwise, e.g. PowerUp incomplete uses index 5.
		switch (type) 
		{
		case ObjectType.Enemy:
			if (curobjective == ObjectiveStatus.Complete )
			{
				newSprite = statusObjective[2];
			}
			else 
			{
				newSprite = statusObjective[3];
			}
			break;
		case ObjectType.Health:
			if (curobjective == ObjectiveStatus.Complete )
			{
				newSprite = statusObjective[8];
			}
			else 
			{
				newSprite = statusObjective[9];
			}
			break;
		case ObjectType.Place:
			if (curobjective == ObjectiveStatus.Complete )
			{
				newSprite = statusObjective[6];
			}
			else 
			{
				newSprite = statusObjective[7];
			}
			break;
		case ObjectType.PowerUp:
			if (curobjective == ObjectiveStatus.Complete )
			{
				newSprite = statusObjective[4];
			}
			else 
			{
				newSprite = statusObjective[5];
			}
			break;
		case ObjectType.TrashItem:
			if (curobjective == ObjectiveStatus.Complete )
			{
				newSprite = statusObjective[0];
			}
			else 
			{
				newSprite = statusObjective[1];
			}
			break;
		}
		return newSprite;
	}
}

/*
 * Builds the missions menu's objects inside Engine.Build and wires them into DataManager,
 * SwipeControlMissions and MissionsSceneManager. The five zone buttons and ten mission buttons are
 * kept in arrays where index 0 is zone or mission 1. Each build resets isFromGame and the per-zone
 * carousel positions. The lock and indicator queries read the renderers the tests check, and Save
 * writes progress keys before a host is built.
 */
using UnityEngine;

/// <summary>The missions menu scene's objects: the camera with the DataManager, the zone map
/// (World), the mission list with its carousel (Missions), the tooltip, the back button and the
/// Loading object.</summary>
public class MissionsHost
{
	public GameObject cameras, world, missions, tooltip, back;
	public GameObject[] zoneButtons = new GameObject[5], missionButtons = new GameObject[10];
	public MissionsSceneManager manager;
	public DataManager data;

	public MissionsHost()
	{
		MissionsSceneManager.isFromGame = false;
		// One saved carousel position per zone, all starting at 0.
		GlobalVariables.currentValueSwipe = new int[5];
		Engine.Build(() =>
		{
			cameras = new GameObject("Cameras", typeof(Camera));
			cameras.transform.position = new Vector3(0, 0, -10);
			data = cameras.AddComponent<DataManager>();
			// Objectives and missions each get ten sprites named status0 to status9, so tests can
			// tell which one a renderer shows by its name.
			data.statusObjective = Sprites(10);
			data.statusMission = Sprites(10);
			world = new GameObject("World");
			// The map starts at half scale, and MissionsMenuTests expects it at 1 after two
			// seconds.
			world.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			GameObject indicators = MainSceneHost.Child("ZoneIndicator", world), locked = MainSceneHost.Child("Locked", world);
			for (int z = 1; z <= 5; z++)
			{
				GameObject indicator = MainSceneHost.Child("" + z, indicators);
				MainSceneHost.Child("progress", MainSceneHost.Child("indicator", indicator), typeof(SpriteRenderer));
				MainSceneHost.Child("txtPercentage", indicator, typeof(tk2dTextMesh));
				MainSceneHost.Child("Text", indicator, typeof(tk2dTextMesh));
				MainSceneHost.Child("" + z, indicator, typeof(tk2dSprite));
				// Only zone 1's lock sprite starts off; zones 2 to 5 start with theirs on.
				MainSceneHost.Child("Zone" + z, locked, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = z > 1;
				GameObject zone = zoneButtons[z - 1] = MainSceneHost.Child("" + z, MainSceneHost.Child("Zones", world), typeof(tk2dSprite), typeof(BoxCollider), typeof(BoxCollider2D), typeof(MissionsSelection));
				// The x position is -4 + 2z, which puts zones 1 to 5 at -2, 0, 2, 4 and 6.
				zone.transform.position = new Vector3(-4 + 2 * z, 3, 0);
				MainSceneHost.Child("highlight", zone, typeof(SpriteRenderer));
			}
			data.zones = System.Array.ConvertAll(zoneButtons, z => z.GetComponent<tk2dSprite>());
			new GameObject("Black_Transparent", typeof(SpriteRenderer));

			missions = new GameObject("Missions", typeof(Animation));
			for (int m = 1; m <= 10; m++)
			{
				// Each mission button uses the missions option and holds a title, six objective
				// texts each with a status sprite, and a locked sprite that is on for every
				// mission but the first.
				GameObject mission = missionButtons[m - 1] = MainSceneHost.Child("" + m, missions, typeof(SpriteRenderer), typeof(BoxCollider), typeof(Animation), typeof(MissionsSelection));
				mission.GetComponent<MissionsSelection>().option = MissionsSelection.idOption.missions;
				MainSceneHost.Child("MissionText", mission, typeof(tk2dTextMesh));
				GameObject objectives = MainSceneHost.Child("Objectives", mission);
				MainSceneHost.Child("ObjectivesText", objectives, typeof(tk2dTextMesh));
				for (int o = 1; o <= 6; o++)
					MainSceneHost.Child("status", MainSceneHost.Child("Obj" + o, objectives, typeof(tk2dTextMesh)), typeof(SpriteRenderer));
				MainSceneHost.Child("locked", mission, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = m > 1;
			}
			tooltip = new GameObject("Tooltip");
			MainSceneHost.Child("Background", tooltip, typeof(SpriteRenderer));
			MainSceneHost.Child("locked", tooltip, typeof(SpriteRenderer));
			tk2dTextMesh tooltipText = MainSceneHost.Child("textTooltip", tooltip, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
			SwipeControlMissions swipe = MainSceneHost.Child("SwipeControlMissions", missions, typeof(SwipeControlMissions)).GetComponent<SwipeControlMissions>();
			// The carousel gets the ten mission transforms, x limits of -5 and 5, and the same
			// tooltip the manager uses.
			swipe.missions = System.Array.ConvertAll(missionButtons, m => m.transform);
			swipe.minXPos = -5;
			swipe.maxXPos = 5;
			swipe.tooltip = tooltip.transform;
			swipe.tootTiptext = tooltipText;

			// The back button sits under BackAnchor/Back on the camera and uses the exitZones
			// option.
			back = MainSceneHost.Child("back", MainSceneHost.Child("Back", MainSceneHost.Child("BackAnchor", cameras)), typeof(SpriteRenderer), typeof(BoxCollider), typeof(MissionsSelection));
			back.GetComponent<MissionsSelection>().option = MissionsSelection.idOption.exitZones;
			LoadingHost.Build().AddComponent<LoadingScript>();

			manager = new GameObject("MissionsSceneManager").AddComponent<MissionsSceneManager>();
			manager.tooltip = tooltip.transform;
			manager.tootTiptext = tooltipText;
			manager.backButton = back.GetComponent<SpriteRenderer>();
			// zoneOne to zoneFive take the zone buttons in order, so zoneOne is zoneButtons[0].
			manager.zoneOne = zoneButtons[0];
			manager.zoneTwo = zoneButtons[1];
			manager.zoneThree = zoneButtons[2];
			manager.zoneFour = zoneButtons[3];
			manager.zoneFive = zoneButtons[4];
		});
	}

	static Sprite[] Sprites(int n)
	{
		Sprite[] sprites = new Sprite[n];
		for (int i = 0; i < n; i++) sprites[i] = new Sprite { name = "status" + i };
		return sprites;
	}

	/// <summary>
	/// The query reads the lock sprite's enabled flag, so true means locked. Zone numbers are
	/// 1-based.
	/// </summary>
	public bool ZoneLocked(int zone) { return world.transform.Find("Locked/Zone" + zone).GetComponent<SpriteRenderer>().enabled; }
	/// <summary>
	/// Mission numbers are 1-based here, so mission 1 reads missionButtons[0].
	/// </summary>
	public bool MissionLocked(int mission) { return missionButtons[mission - 1].transform.Find("locked").GetComponent<SpriteRenderer>().enabled; }
	/// <summary>
	/// Returns the name of the sprite on a zone's progress bar, such as cleaningIndicator_20.
	/// </summary>
	public string Indicator(int zone) { return world.transform.Find("ZoneIndicator/" + zone + "/indicator/progress").GetComponent<SpriteRenderer>().sprite.name; }

	public void Click(GameObject target) { GameTest.Click(cameras, target); }

	/// <summary>Saves a mission's objectives as done (1) or not, and its key.</summary>
	public static void Save(int zone, int mission, int done, bool key = false)
	{
		// Objectives 1 to done get 1 and the rest get 0, under keys built from NZ, zone, M,
		// mission, O, objective number and S; Save(3, 3, 1) writes 1, 0, 0. With key set, NZ,
		// zone, M, mission and K is set to 1.
		for (int o = 1; o <= 3; o++) PlayerPrefs.SetInt("NZ" + zone + "M" + mission + "O" + o + "S", o <= done ? 1 : 0);
		if (key) PlayerPrefs.SetInt("NZ" + zone + "M" + mission + "K", 1);
	}
}

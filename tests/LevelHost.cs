/*
 * Builds, inside one Engine.Build call, the scene objects that a mission's scripts look up by
 * name, tag and path, and keeps handles to them for the tests. The private constructor first
 * clears the static boss flag and mission status. It then creates the health bar, the notification
 * panel, the water particles, the mission manager with its objectives, a Mop prefab instance, the
 * interface with its menus and the trophy system. The caller's extra setup runs last, so it can
 * refer to all of these. Menu swaps each menu script for its Boss variant when the level comes
 * from BossLevel, and Status drives the game's static mission status one frame at a time.
 */
using UnityEngine;

/// <summary>A mission's level as the scripts look it up: the MissionManager with its objectives,
/// the HealthBar, the Notification panel, the water particles, a Mop from the prefab, the level's
/// interface and the TrophySystem.</summary>
public class LevelHost
{
	public MissionManagerScript manager;
	public HealthBarScript healthBar;
	public NotificationScript notification;
	/// <summary>
	/// Handles the tests read after construction; they are filled in by the build callback,
	/// BuildInterface and BuildFinalMenu.
	/// </summary>
	public GameObject mop, cameras, background, briefing, pauseMenu, pauseButton, finalMenu, endMenu, objectivesList;

	/// <summary>The objectives of a level built without its own: the zone XML's three.</summary>
	static readonly (ObjectiveType, ObjectType, int)[] standard =
		{ (ObjectiveType.Collect, ObjectType.TrashItem, 2), (ObjectiveType.Eliminate, ObjectType.Enemy, 1), (ObjectiveType.Maintain, ObjectType.Health, 2) };

	/// <summary>
	/// Builds the given zone and mission with the three standard objectives; more, if given, runs
	/// last inside the build.
	/// </summary>
	public LevelHost(int zone, int mission, System.Action more = null) : this(false, zone, mission, more, standard)
	{
	}

	/// <summary>
	/// The objectives are put on the mission manager in the order given, so the first tuple is the
	/// one the tests read as GetObjectiveStatus()[0].
	/// </summary>
	public LevelHost(int zone, int mission, System.Action more, params (ObjectiveType type, ObjectType objectType, int goal)[] objectives)
		: this(false, zone, mission, more, objectives)
	{
	}

	/// <summary>The last level's first part, with the Boss versions of the level's menus.</summary>
	public static LevelHost BossLevel(System.Action more)
	{
		// Zone 5, mission 10 and the standard objectives. Only the boss flag differs from the
		// public constructors: it adds HealthBarScriptBoss and NotificationScriptBoss and picks
		// the Boss menu scripts.
		return new LevelHost(true, 5, 10, more, standard);
	}

	/// <summary>The script of the boss level's version, or the plain one.</summary>
	System.Type Menu(System.Type plain)
	{
		// Example: with boss set, typeof(PauseMenuScript) becomes a lookup of
		// "PauseMenuScriptBoss, Game", an assembly-qualified name in assembly Game. Otherwise the
		// plain type is returned unchanged.
		return boss ? System.Type.GetType(plain.Name + "Boss, Game") : plain;
	}

	/// <summary>
	/// Assigned first in the constructor, before Engine.Build runs BuildInterface, because every
	/// Menu call reads it.
	/// </summary>
	readonly bool boss;

	LevelHost(bool boss, int zone, int mission, System.Action more, (ObjectiveType type, ObjectType objectType, int goal)[] objectives)
	{
		this.boss = boss;
		// Both are static, so values left by an earlier test would otherwise carry into this
		// level.
		GlobalVariables.isBossScene = false;
		MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
		Engine.Build(() =>
		{
			// The health bar is tagged and has three battery children, each with a sprite and an
			// animator, plus a PauseButton child. The plain script is added before the Boss one.
			GameObject bar = new GameObject("HealthBar", typeof(tk2dSprite)) { tag = "HealthBar" };
			foreach (string battery in new[] { "Battery0", "Battery1", "Battery2" })
				MainSceneHost.Child(battery, bar, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			MainSceneHost.Child("PauseButton", bar);
			healthBar = bar.AddComponent<HealthBarScript>();
			if (boss) bar.AddComponent<HealthBarScriptBoss>();

			// The tagged panel holds the progress and complete icons and the Score and Objective
			// texts; the trash test reads Score for the collected count.
			GameObject panel = new GameObject("Notification", typeof(Animation)) { tag = "Notification" };
			MainSceneHost.Child("IconProgress", panel, typeof(tk2dSprite));
			GameObject complete = MainSceneHost.Child("IconComplete", panel, typeof(tk2dSprite));
			MainSceneHost.Child("Icon", complete, typeof(tk2dSprite), typeof(Animation));
			MainSceneHost.Child("Score", panel, typeof(tk2dTextMesh));
			MainSceneHost.Child("Objective", panel, typeof(tk2dTextMesh));
			notification = panel.AddComponent<NotificationScript>();
			if (boss) panel.AddComponent<NotificationScriptBoss>();

			GameObject water = new GameObject("DiveWaterParticles");
			MainSceneHost.Child("DiveParticle_A", water, typeof(ParticleSystem));
			MainSceneHost.Child("DiveParticle_B", water, typeof(ParticleSystem));

			// The ObjectiveScript components go on this object before MissionManagerScript is
			// added, in the order of the objectives array.
			GameObject missionManager = new GameObject("MissionManager");
			foreach (var objective in objectives) Objective(missionManager, objective.type, objective.objectType, objective.goal);
			manager = missionManager.AddComponent<MissionManagerScript>();
			manager.Zone = zone;
			manager.Mission = mission;

			// Instantiate names the copy "Mop(Clone)", so it is renamed to "Mop" for the lookup by
			// name in mopScript.
			mop = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Mop"));
			mop.name = "Mop";
			BuildInterface();
			new GameObject("TrophySystem", typeof(TrophySystem));
			// Runs last inside the same build, so extra level parts can refer to everything
			// created above.
			more?.Invoke();
		});
	}

	/// <summary>The level's interface under Cameras/CameraInterface: the background, the briefing,
	/// the pause menu and its button, and the Loading object.</summary>
	void BuildInterface()
	{
		cameras = new GameObject("Cameras", typeof(Camera));
		// The camera sits at z -10, and its interface child at local (1000, 1000, 10) puts the
		// menus at world (1000, 1000, 0).
		cameras.transform.position = new Vector3(0, 0, -10);
		// The interface sits far from the level, where the Mop's rays never reach it.
		GameObject ui = MainSceneHost.Child("CameraInterface", cameras);
		ui.transform.localPosition = new Vector3(1000, 1000, 10);
		background = MainSceneHost.Child("BackgroundGameMenu", ui);
		background.SetActive(false);

		briefing = MainSceneHost.Child("MissionObjectives", ui, typeof(BoxCollider2D));
		GameObject list = MainSceneHost.Child("List", briefing);
		foreach (string text in new[] { "MissionText", "ObjectivesText", "PlayText" })
			MainSceneHost.Child(text, list, typeof(tk2dTextMesh));
		// Six rows, Objective1 to Objective6, each with an Icon sprite and a Description text. The
		// final menu's list repeats this shape with an animated icon.
		for (int i = 1; i <= 6; i++)
		{
			GameObject row = MainSceneHost.Child("Objective" + i, list);
			MainSceneHost.Child("Icon", row, typeof(tk2dSprite));
			MainSceneHost.Child("Description", row, typeof(tk2dTextMesh));
		}
		briefing.AddComponent(Menu(typeof(MissionObjectivesScript)));

		pauseMenu = MainSceneHost.Child("PauseMenu", ui, typeof(Animation));
		pauseMenu.tag = "PauseMenu";
		MainSceneHost.Child("MissionText", pauseMenu, typeof(tk2dTextMesh));
		// Each pause button gets a sprite, a 2D box collider and its menu script. The script
		// passes through Menu, so boss levels get the Boss variant.
		MainSceneHost.Child("ContinueButton", pauseMenu, typeof(tk2dSprite), typeof(BoxCollider2D), Menu(typeof(ContinueButtonSprite)));
		MainSceneHost.Child("RestartButton", pauseMenu, typeof(tk2dSprite), typeof(BoxCollider2D), Menu(typeof(RestartButtonSprite)));
		MainSceneHost.Child("LevelsButton", pauseMenu, typeof(tk2dSprite), typeof(BoxCollider2D), Menu(typeof(LevelsButtonSprite)));
		MainSceneHost.Child("MusicButton", pauseMenu, typeof(tk2dSprite), typeof(BoxCollider2D), Menu(typeof(MusicButtonScript)));
		MainSceneHost.Child("SoundButton", pauseMenu, typeof(tk2dSprite), typeof(BoxCollider2D), Menu(typeof(SoundButtonScript)));
		pauseMenu.AddComponent(Menu(typeof(PauseMenuScript)));
		pauseButton = MainSceneHost.Child("PauseButton", ui, typeof(MeshRenderer), typeof(BoxCollider2D), Menu(typeof(PauseButtonScript)));
		// LoadingHost.Build returns the loading object under the interface. Its
		// InfoScreen/Anchor/ContinueButton child becomes the pad controller's next-mission button,
		// so that path must exist in what LoadingHost builds.
		GameObject loading = LoadingHost.Build(ui.transform);
		loading.AddComponent<LoadingScript>();
		BuildFinalMenu(ui, loading.transform.Find("InfoScreen/Anchor/ContinueButton").gameObject);
	}

	/// <summary>The end of the mission: the results list, the end menu with its buttons and key,
	/// and the pad controller on Cameras.</summary>
	void BuildFinalMenu(GameObject ui, GameObject loadingContinue)
	{
		finalMenu = MainSceneHost.Child("FinalMenu", ui);
		finalMenu.tag = "FinalMenu";
		endMenu = MainSceneHost.Child("EndMenu", finalMenu, typeof(Animation));
		MainSceneHost.Child("MissionText", endMenu, typeof(tk2dTextMesh));
		GameObject next = MainSceneHost.Child("NextButton", endMenu, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BoxCollider2D), Menu(typeof(ContinueButtonSprite)));
		GameObject missions = MainSceneHost.Child("MissionsButton", endMenu, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BoxCollider2D), Menu(typeof(LevelsButtonSprite)));
		GameObject restart = MainSceneHost.Child("RestartButton", endMenu, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BoxCollider2D), Menu(typeof(RestartButtonSprite)));
		GameObject key = MainSceneHost.Child("KeyPass", endMenu, typeof(MeshRenderer), typeof(tk2dSprite), typeof(BoxCollider2D));
		// KeyPass gets Shine, KeyComplete, a TextMesh, five KeyPiece sprites under KeyPieces and
		// an Info sprite with a Text child. Its script is added only after all of these exist.
		foreach (string part in new[] { "Shine", "KeyComplete" }) MainSceneHost.Child(part, key, typeof(MeshRenderer), typeof(tk2dSprite));
		MainSceneHost.Child("TextMesh", key, typeof(MeshRenderer), typeof(tk2dTextMesh));
		GameObject pieces = MainSceneHost.Child("KeyPieces", key);
		for (int i = 1; i <= 5; i++) MainSceneHost.Child("KeyPiece" + i, pieces, typeof(MeshRenderer), typeof(tk2dSprite));
		MainSceneHost.Child("Text", MainSceneHost.Child("Info", key, typeof(MeshRenderer), typeof(tk2dSprite)), typeof(MeshRenderer), typeof(tk2dTextMesh));
		key.AddComponent(Menu(typeof(KeyPassScript)));

		objectivesList = MainSceneHost.Child("ObjectivesList", finalMenu, typeof(Animation));
		GameObject list = MainSceneHost.Child("List", objectivesList, typeof(Animation));
		MainSceneHost.Child("Text", MainSceneHost.Child("Title", list), typeof(tk2dTextMesh));
		for (int i = 1; i <= 6; i++)
		{
			GameObject row = MainSceneHost.Child("Objective" + i, list);
			MainSceneHost.Child("Icon", row, typeof(tk2dSprite), typeof(Animation));
			MainSceneHost.Child("Description", row, typeof(tk2dTextMesh));
		}
		GameObject status = MainSceneHost.Child("Status", list);
		MainSceneHost.Child("Icon", status, typeof(tk2dSprite));
		MainSceneHost.Child("StatusText", status, typeof(tk2dTextMesh));
		// The list script goes onto ObjectivesList before FinalMenuScript goes onto its parent.
		objectivesList.AddComponent(Menu(typeof(ObjectivesListScript)));
		finalMenu.AddComponent(Menu(typeof(FinalMenuScript)));

		// The pad controller lives on Cameras. It is wired to the three end-menu buttons, the
		// loading screen's continue button and the end menu itself.
		AmazonFireTVController pad = cameras.AddComponent<AmazonFireTVController>();
		pad.finalMissions = missions;
		pad.finalNext = next;
		pad.finalRestart = restart;
		pad.nextMission = loadingContinue;
		pad.EndMenu = endMenu;
	}

	static void Objective(GameObject missionManager, ObjectiveType type, ObjectType objectType, int goal)
	{
		ObjectiveScript objective = missionManager.AddComponent<ObjectiveScript>();
		objective.objectiveType = type;
		objective.objectType = objectType;
		objective.goal = goal;
	}

	/// <summary>
	/// Looks up the object named "Mop" on every read instead of using the mop field, so it relies
	/// on the rename done in the constructor.
	/// </summary>
	public MopScript mopScript { get { return GameObject.Find("Mop").GetComponent<MopScript>(); } }

	/// <summary>The mission status for one frame, as the game's scripts set it.</summary>
	public static void Status(MissionStatus status)
	{
		// The status is static and read by the game's scripts. The one frame lets them react
		// before the test asserts, which the restart, loading and pause checks rely on.
		MissionManagerScript.missionStatus = status;
		Engine.Frame();
	}
}

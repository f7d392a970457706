using UnityEngine;

/// <summary>A mission's level as the scripts look it up: the MissionManager with its objectives,
/// the HealthBar, the Notification panel, the water particles and a Mop from the prefab.</summary>
public class LevelHost
{
	public MissionManagerScript manager;
	public HealthBarScript healthBar;
	public NotificationScript notification;
	public GameObject mop;

	public LevelHost(int zone, int mission, System.Action more = null)
	{
		GlobalVariables.isBossScene = false;
		MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
		Engine.Build(() =>
		{
			GameObject bar = new GameObject("HealthBar", typeof(tk2dSprite)) { tag = "HealthBar" };
			foreach (string battery in new[] { "Battery0", "Battery1", "Battery2" })
				MainSceneHost.Child(battery, bar, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			MainSceneHost.Child("PauseButton", bar);
			healthBar = bar.AddComponent<HealthBarScript>();

			GameObject panel = new GameObject("Notification", typeof(Animation)) { tag = "Notification" };
			MainSceneHost.Child("IconProgress", panel, typeof(tk2dSprite));
			GameObject complete = MainSceneHost.Child("IconComplete", panel, typeof(tk2dSprite));
			MainSceneHost.Child("Icon", complete, typeof(tk2dSprite), typeof(Animation));
			MainSceneHost.Child("Score", panel, typeof(tk2dTextMesh));
			MainSceneHost.Child("Objective", panel, typeof(tk2dTextMesh));
			notification = panel.AddComponent<NotificationScript>();

			GameObject water = new GameObject("DiveWaterParticles");
			MainSceneHost.Child("DiveParticle_A", water, typeof(ParticleSystem));
			MainSceneHost.Child("DiveParticle_B", water, typeof(ParticleSystem));

			GameObject missionManager = new GameObject("MissionManager");
			Objective(missionManager, ObjectiveType.Collect, ObjectType.TrashItem, 2);
			Objective(missionManager, ObjectiveType.Eliminate, ObjectType.Enemy, 1);
			Objective(missionManager, ObjectiveType.Maintain, ObjectType.Health, 2);
			manager = missionManager.AddComponent<MissionManagerScript>();
			manager.Zone = zone;
			manager.Mission = mission;

			mop = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Mop"));
			mop.name = "Mop";
			more?.Invoke();
		});
	}

	static void Objective(GameObject missionManager, ObjectiveType type, ObjectType objectType, int goal)
	{
		ObjectiveScript objective = missionManager.AddComponent<ObjectiveScript>();
		objective.objectiveType = type;
		objective.objectType = objectType;
		objective.goal = goal;
	}

	public MopScript mopScript { get { return GameObject.Find("Mop").GetComponent<MopScript>(); } }

	/// <summary>The mission status for one frame, as the game's scripts set it.</summary>
	public static void Status(MissionStatus status)
	{
		MissionManagerScript.missionStatus = status;
		Engine.Frame();
	}
}

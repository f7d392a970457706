/*
 * Builds the last level and plays it through its story parts. Level puts together the first part,
 * the story pictures, the clouds, the boss arena and both parts' cameras. It hands the arena back
 * through an out parameter, because the arena is made inside a builder callback. The first test
 * runs from the first part's end through the skipped story into the arena. The second runs from
 * the boss's defeat through the results and the final story to the missions menu.
 */
using UnityEngine;
using Xunit;

public class BossStoryTests : GameTest
{
	/// <summary>The last level: its first part (NormalLevel), the story pictures and clouds, the
	/// boss arena, and the cameras of both parts.</summary>
	static LevelHost Level(out BossArena arena)
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		// Captured by the callback and assigned only when it runs, then given out as arena.
		BossArena built = null;
		LevelHost level = LevelHost.BossLevel(() =>
		{
			built = new BossArena();
			MainSceneHost.Child("Enemies", new GameObject("NormalLevel"));
			new GameObject("RecycleBase") { tag = "RecycleBase" };
			GameObject clouds = new GameObject("Clouds");
			MainSceneHost.Child("startNarrative", new GameObject("NarrativePics", typeof(NarrativeScript)), typeof(SpriteRenderer));
			for (int i = 1; i <= 3; i++) MainSceneHost.Child("Cloud (" + i + ")", clouds, typeof(SpriteRenderer));
		});
		// Builds the camera rig in a separate pass that uses level.cameras from the host made
		// above.
		Engine.Build(() =>
		{
			GameObject cameras = level.cameras;
			foreach (string name in new[] { "MainCamera", "BackCamera", "FrontCamera" })
				MainSceneHost.Child(name, cameras, typeof(Camera), typeof(tk2dCamera));
			MainSceneHost.Child("AnchorUpperRight", cameras.transform.Find("CameraInterface").gameObject);
			MainSceneHost.Child("FinalNarrative", cameras, typeof(SpriteRenderer));
			GameObject cloudsCamera = MainSceneHost.Child("CloudsCamera", cameras);
			for (int i = 1; i <= 3; i++) MainSceneHost.Child("Cloud (" + i + ")", cloudsCamera, typeof(SpriteRenderer));
			built.Cameras(cameras);
			cameras.AddComponent<CamerasScriptBoss>();
			// Starts disabled. The first test expects it to be enabled, and CamerasScriptBoss
			// disabled, once the story leads into the arena.
			cameras.AddComponent<BossCamerasScriptLevel>().enabled = false;
		});
		arena = built;
		Engine.Run(1.1f);
		return level;
	}

	[Fact]
	public void TheFirstPartsEndPlaysTheStoryAndItsEndOpensTheArenaWithARefilledMop()
	{
		LevelHost level = Level(out BossArena arena);
		GameObject enemies = GameObject.Find("NormalLevel/Enemies");
		// A life is lost before the finish, so the three lives expected in the arena show that the
		// Mop was refilled.
		level.healthBar.SendMessage("DecreaseLife");
		LevelHost.Status(MissionStatus.isFinished);
		// At 1.6 s the first part's enemies are off and the main menu track plays. After 6 s more
		// the HUD anchor is hidden and the first story picture shows.
		Engine.Run(1.6f);
		Assert.False(enemies.activeSelf);
		Assert.Equal(GameAudio.MainMenuMusicName, GameAudio.Instance.music.clip.name);
		Engine.Run(6f);
		Assert.False(level.cameras.transform.Find("CameraInterface/AnchorUpperRight").gameObject.activeSelf);
		Assert.True(GameObject.Find("NarrativePics/startNarrative").GetComponent<SpriteRenderer>().enabled);

		// The clouds clear, the picture starts to move; a second later Submit skips the story.
		Engine.Run(4.6f);
		Assert.True(GameObject.Find("NarrativePics/startNarrative").transform.localPosition.y > 0);
		// Pressed about a second after the picture begins to move, this skips the rest of the
		// story.
		Press(KeyCode.Return);
		Engine.Run(0.7f);
		Assert.Equal(GameAudio.Zone5MusicName, GameAudio.Instance.music.clip.name);
		Assert.True(GlobalVariables.isBossScene);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);
		Assert.Null(GameObject.Find("NormalLevel"));
		Assert.True(GameObject.Find("Arena").activeSelf);
		Assert.False(level.cameras.GetComponent<CamerasScriptBoss>().enabled);
		Assert.True(level.cameras.GetComponent<BossCamerasScriptLevel>().enabled);
		Engine.Run(0.5f);
		// Half a second in the arena puts the Mop at (235, 5, 0), and the first part and the story
		// picture are gone.
		Assert.Equal(new Vector3(235, 5, 0), GameObject.Find("Mop").transform.localPosition);
		Assert.Equal(3, level.healthBar.GetMopLifes());
		Assert.Null(GameObject.Find("NarrativePics/startNarrative"));
	}

	[Fact]
	public void AfterTheBossTheResultsAndTheFinalStoryLeadToTheNextLevel()
	{
		LevelHost level = Level(out BossArena arena);
		GlobalVariables.isBossScene = true;
		try
		{
			// The Mop's contact wakes the boss, and 4 s lets it rise before Defeat's five hits,
			// 1.7 s apart.
			Engine.Contact(arena.boss.GetComponent<Collider>(), level.mop.transform.Find("Mop3D").GetComponent<Collider>());
			Engine.Run(4f);
			arena.Defeat();
			Engine.Run(3f);
			Assert.Equal(MissionStatus.isFinished, MissionManagerScript.missionStatus);
			Engine.Run(6.1f);
			Assert.Equal("ObjectivesListEnterAnimation", level.objectivesList.GetComponent<Animation>().playing);

			// The clip's event, then Next: the final story.
			level.finalMenu.SendMessage("SetMissionFinished");
			Engine.Mouse(level.endMenu.transform.Find("NextButton").gameObject);
			// About 3 s after Next, BossManager is gone and the zone 2 track plays. The final
			// picture shows 3 s after that.
			Engine.Run(3.1f);
			Assert.Null(GameObject.Find("BossManager"));
			Assert.Equal(GameAudio.Zone2MusicName, GameAudio.Instance.music.clip.name);
			Engine.Run(3f);
			Assert.True(level.cameras.transform.Find("FinalNarrative").GetComponent<SpriteRenderer>().enabled);
			Engine.Run(3.5f);
			// Return skips the final story. About 10 s later the missions menu is loaded and
			// isBossScene is false.
			Press(KeyCode.Return);
			Engine.Run(10.1f);
			Assert.False(GlobalVariables.isBossScene);
			Assert.Equal("MissionsMenu", Application.loadedLevelName);
		}
		finally { GlobalVariables.isBossScene = false; }
	}
}

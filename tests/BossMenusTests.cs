/*
 * Drives one boss-scene level through the boss versions of its menus. It covers pausing and
 * continuing, the battery bar, the notification panel's enter and exit timing, the results with
 * the earned key, and the return to the missions menu. isBossScene is static and is set to false
 * again in finally, so a failing assert does not leak it to other tests.
 */
using UnityEngine;
using Xunit;

public class BossMenusTests : GameTest
{
	[Fact]
	public void TheBossVersionsPauseCountLivesNotifyShowTheResultsGiveTheKeyAndGoBack()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		LevelHost level = LevelHost.BossLevel(() => MainSceneHost.Child("Enemies", new GameObject("NormalLevel")));
		Engine.Build(() =>
		{
			MainSceneHost.Child("AnchorUpperRight", level.cameras.transform.Find("CameraInterface").gameObject);
			new GameObject("Clouds");
		});
		GlobalVariables.isBossScene = true;
		try
		{
			Engine.Run(1.1f);
			// A single frame sees a touch that began. The list is then emptied so later frames see
			// no touch.
			Engine.touches.Add(new Touch { phase = TouchPhase.Began });
			Engine.Frame();
			Engine.touches.Clear();

			// Pause and continue.
			Engine.Mouse(level.pauseButton);
			// While paused, Time.timeScale is 0, and the briefing's List is shown.
			Engine.Run(0.6f);
			Assert.Equal(MissionStatus.isPaused, MissionManagerScript.missionStatus);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(level.briefing.transform.Find("List").gameObject.activeSelf);
			Press(KeyCode.Escape);
			Engine.Run(0.3f);
			Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);

			// The Boss battery bar and notice panel.
			HealthBarScriptBoss bar = level.healthBar.GetComponent<HealthBarScriptBoss>();
			// One lost life leaves 2.
			level.healthBar.SendMessage("DecreaseLife");
			Assert.Equal(2, bar.GetMopLifes());
			NotificationScriptBoss notice = level.notification.GetComponent<NotificationScriptBoss>();
			notice.ShowProgressObjective(ObjectType.TrashItem, 1, 2, "Collect the trash");
			Assert.Equal("1/2", level.notification.transform.Find("Score").GetComponent<tk2dTextMesh>().text);
			// A completion while the notice slides out comes in and leaves again, and progress
			// shows after it.
			Animation panel = level.notification.GetComponent<Animation>();
			// At 3.1 s the progress notice is on its way out. A completion at that moment plays
			// the enter clip again, and 4.1 s later it exits. Only then is the 2/3 progress shown.
			Engine.Run(3.1f);
			Assert.Equal("NotificationExitAnimation", panel.playing);
			notice.ShowCompletedObjective(ObjectType.Enemy, "Eliminate the enemies");
			Assert.Equal("NotificationEnterAnimation", panel.playing);
			Engine.Run(4.1f);
			Assert.Equal("NotificationExitAnimation", panel.playing);
			notice.ShowProgressObjective(ObjectType.TrashItem, 2, 3, "Collect the trash");
			Assert.Equal("2/3", level.notification.transform.Find("Score").GetComponent<tk2dTextMesh>().text);

			// The results and the key.
			level.manager.TrashCount(TrashType.Bottle, TrashClass.Glass);
			level.manager.TrashCount(TrashType.Bottle, TrashClass.Glass);
			level.manager.EnemiesCount(EnemyType.Drante);
			LevelHost.Status(MissionStatus.isFinished);
			// After 6.1 s the results background is up and Next can be clicked.
			Engine.Run(6.1f);
			Assert.True(level.background.activeSelf);
			Assert.True(level.endMenu.transform.Find("NextButton").GetComponent<Collider2D>().enabled);
			level.objectivesList.SendMessage("ShowChecklist");
			Engine.Run(5f);
			Assert.Equal("Cleaned!", level.objectivesList.transform.Find("List/Status/StatusText").GetComponent<tk2dTextMesh>().text);
			// The pref for the earned key reads 1.
			Assert.Equal(1, PlayerPrefs.GetInt("NZ5M10K"));
			// A key earned now comes piece by piece, then whole and shining.
			Assert.False(level.endMenu.transform.Find("KeyPass/TextMesh").GetComponent<Renderer>().enabled);
			Engine.Run(2.5f);
			Assert.True(level.endMenu.transform.Find("KeyPass/TextMesh").GetComponent<Renderer>().enabled);
			Assert.True(level.endMenu.transform.Find("KeyPass/Shine").GetComponent<Renderer>().enabled);

			// After 0.8 s the missions menu is loaded, isBossScene is false again and
			// MissionsSceneManager.isFromGame is set.
			Engine.Mouse(level.endMenu.transform.Find("MissionsButton").gameObject);
			Engine.Run(0.8f);
			Assert.Equal("MissionsMenu", Application.loadedLevelName);
			Assert.False(GlobalVariables.isBossScene);
			Assert.True(MissionsSceneManager.isFromGame);
		}
		finally { GlobalVariables.isBossScene = false; }
	}
}

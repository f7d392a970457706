/*
 * Plays a mission built by LevelHost and checks objectives, notifications, the health bar, the
 * briefing and the pause menu. The checks read MissionManagerScript's static mission status and
 * the PlayerPrefs saves. Objective progress comes from the manager's count methods, status changes
 * from LevelHost.Status, and time and input from Engine. Most tests first run 1.1 s so the status
 * has reached isPlaying before any count. Paused also sets the desktop platform and clicks the
 * pause button.
 */
using UnityEngine;
using Xunit;

public class MissionPlayTests : GameTest
{
	/// <summary>
	/// Only reads the manager's objective statuses in objective order; unlike Engine.Run, it does
	/// not advance time.
	/// </summary>
	static ObjectiveStatus[] Run(MissionManagerScript manager) { return manager.GetObjectiveStatus(); }

	[Fact]
	public void ObjectivesCountTheEventsCompleteAtTheirGoalAndTheFinishSavesOnlyCompletions()
	{
		// Under MissionsHost.Save's key format, this marks objective 3 of zone 1 mission 2 as done
		// before the level exists, so objectives[2] starts Complete.
		PlayerPrefs.SetInt("NZ1M2O3S", 1);
		// The asserts below show the default objectives of 1-2: index 0 collects trash with a goal
		// of 2, index 1 eliminates enemies, and index 2 keeps the batteries.
		LevelHost level = new LevelHost(1, 2);
		ObjectiveScript[] objectives = level.manager.GetComponents<ObjectiveScript>();
		Assert.Equal(1, GlobalVariables.Zone);
		Assert.Equal(2, GlobalVariables.Mission);
		Assert.Equal(ObjectiveStatus.Complete, objectives[2].objectiveStatus);
		Assert.Equal(ObjectiveStatus.Pending, objectives[0].objectiveStatus);
		Assert.Equal("Eliminate the enemies", level.manager.GetLocalizedDescription(1));
		Engine.Run(1.1f);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);

		// The notification shows 1/2 after a glass bottle, and a metal can then completes the
		// goal, so trash of either class counts toward it.
		level.manager.TrashCount(TrashType.Bottle, TrashClass.Glass);
		Assert.Equal("1/2", level.notification.transform.Find("Score").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(ObjectiveStatus.Pending, Run(level.manager)[0]);
		level.manager.TrashCount(TrashType.Can, TrashClass.Metal);
		Assert.Equal(ObjectiveStatus.Complete, Run(level.manager)[0]);

		// A restart starts every count over.
		LevelHost.Status(MissionStatus.isRestarted);
		// After the restart objective 0 is Pending again, and one bottle under its goal of 2
		// leaves it Pending.
		Assert.Equal(ObjectiveStatus.Pending, Run(level.manager)[0]);
		LevelHost.Status(MissionStatus.isPlaying);
		level.manager.TrashCount(TrashType.Bottle, TrashClass.Glass);
		Assert.Equal(ObjectiveStatus.Pending, Run(level.manager)[0]);
		// A peel and a discovered place leave objective 1, the enemies one, Pending.
		level.manager.TrashCount(TrashType.Peel, TrashClass.Organic);
		level.manager.DiscoverPlace();
		Assert.Equal(ObjectiveStatus.Pending, Run(level.manager)[1]);

		// One battery left: the Maintain objective (2) fails, its earlier completion stays saved.
		level.healthBar.SendMessage("DecreaseLife");
		// At the finish O1S is 1 from the completion before the restart, O2S is 0 since no enemy
		// was eliminated, and O3S keeps its earlier 1. objectives[0] still reports Complete
		// although the current run's status is Pending.
		level.healthBar.SendMessage("DecreaseLife");
		LevelHost.Status(MissionStatus.isFinished);
		Assert.Equal(ObjectiveStatus.Pending, Run(level.manager)[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("NZ1M2O1S"));
		Assert.Equal(0, PlayerPrefs.GetInt("NZ1M2O2S"));
		Assert.Equal(1, PlayerPrefs.GetInt("NZ1M2O3S"));
		Assert.Equal(ObjectiveStatus.Complete, objectives[0].objectiveStatus);
	}

	[Fact]
	public void AvoidAndDiscoverAndPowerUpObjectivesAreJudgedByTheirOwnCounts()
	{
		// Zone 2 mission 1 with four objectives given as (objective type, object type, goal)
		// tuples in component order.
		LevelHost level = new LevelHost(2, 1, null, (ObjectiveType.Avoid, ObjectType.Enemy, 1), (ObjectiveType.Discover, ObjectType.Place, 1),
			(ObjectiveType.Collect, ObjectType.PowerUp, 1), (ObjectiveType.Eliminate, ObjectType.Enemy, 2));
		Engine.Run(1.1f);
		// One Drante hit, one place, one Shield and two eliminations of different enemy types. The
		// Eliminate goal of 2 is met by a Socker plus a Drante, so it counts enemies of any type.
		level.manager.DamageCount(EnemyType.Drante);
		level.manager.DiscoverPlace();
		level.manager.PowerUpCount(PowerUpType.Shield);
		level.manager.EnemiesCount(EnemyType.Socker);
		level.manager.EnemiesCount(EnemyType.Drante);
		LevelHost.Status(MissionStatus.isFinished);
		// Damage equal to the Avoid goal completes it; the Energy power-up objective ignores a Shield.
		Assert.Equal(new[] { ObjectiveStatus.Complete, ObjectiveStatus.Complete, ObjectiveStatus.Pending, ObjectiveStatus.Complete }, Run(level.manager));
	}

	[Fact]
	public void AvoidObjectivesAreJudgedAtTheFinishForTheirOwnTypeAtOrUnderTheirLimit()
	{
		LevelHost level = new LevelHost(2, 1, null, (ObjectiveType.Avoid, ObjectType.Enemy, 2), (ObjectiveType.Avoid, ObjectType.PowerUp, 1),
			(ObjectiveType.Avoid, ObjectType.PowerUp, 0), (ObjectiveType.Avoid, ObjectType.Enemy, 0));
		ObjectiveScript[] objectives = level.manager.GetComponents<ObjectiveScript>();
		// Objective 0 limits Socker damage to 2, objective 1 Energy pick-ups to 1, objective 2
		// Magnet pick-ups to 0, and objective 3 Drante damage to 0.
		objectives[0].enemyType = EnemyType.Socker;
		objectives[1].powerUpType = PowerUpType.Energy;
		objectives[2].powerUpType = PowerUpType.Magnet;
		objectives[3].enemyType = EnemyType.Drante;
		Engine.Run(1.1f);
		// One Drante hit and one Energy pick-up. Objective 1 is still Pending here because Avoid
		// objectives are only judged at the finish.
		level.manager.DamageCount(EnemyType.Drante);
		level.manager.PowerUpCount(PowerUpType.Energy);
		Assert.Equal(ObjectiveStatus.Pending, Run(level.manager)[1]);
		LevelHost.Status(MissionStatus.isFinished);
		// At the finish, objective 0 has no Socker damage, objective 1 has one Energy at its limit
		// of 1, and objective 2 has no Magnet, so all three are Complete. Objective 3 has one
		// Drante hit, over its limit of 0, so it stays Pending.
		Assert.Equal(new[] { ObjectiveStatus.Complete, ObjectiveStatus.Complete, ObjectiveStatus.Complete, ObjectiveStatus.Pending }, Run(level.manager));
	}

	[Fact]
	public void TheBriefingListsTheObjectivesAndATouchWhilePlayingHidesIt()
	{
		LevelHost level = new LevelHost(1, 2);
		// After the first frame the briefing shows mission 1-2 with each icon in its not-done
		// form. Objective4 is hidden because this mission has three objectives.
		Engine.Frame();
		Transform list = level.briefing.transform.Find("List");
		Assert.True(list.gameObject.activeSelf);
		Assert.True(level.background.activeSelf);
		Assert.Equal("Mission 1-2", list.Find("MissionText").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("trashObjective_no", list.Find("Objective1/Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("healthObjective_no", list.Find("Objective3/Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("Keep your batteries charged", list.Find("Objective3/Description").GetComponent<tk2dTextMesh>().text);
		Assert.False(list.Find("Objective4").gameObject.activeSelf);
		Assert.Equal("Tap to play", list.Find("PlayText").GetComponent<tk2dTextMesh>().text);

		// A touch right after the first frame leaves the briefing open. The same touch after 1.1 s
		// hides both the list and the background.
		Engine.touches.Add(new Touch { phase = TouchPhase.Began });
		Engine.Frame();
		Engine.touches.Clear();
		Assert.True(list.gameObject.activeSelf);
		Engine.Run(1.1f);
		Engine.touches.Add(new Touch { phase = TouchPhase.Began });
		Engine.Frame();
		Engine.touches.Clear();
		Assert.False(list.gameObject.activeSelf);
		Assert.False(level.background.activeSelf);
	}

	[Fact]
	public void AProgressNoticeLeavesAfterThreeSecondsAndACompletionAfterItsAnimation()
	{
		LevelHost level = new LevelHost(1, 2);
		Engine.Run(1.1f);
		Animation panel = level.notification.GetComponent<Animation>();
		// One bottle sets the progress icon and the trash objective's text and starts the enter
		// animation.
		level.manager.TrashCount(TrashType.Bottle, TrashClass.Glass);
		Assert.Equal("trashObjective_zero", level.notification.transform.Find("IconProgress").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("Collect the trash", level.notification.transform.Find("Objective").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("NotificationEnterAnimation", panel.playing);
		// The exit animation must not have started by 2.9 s and must be playing by 3.1 s, which
		// pins a progress notice to about three seconds.
		Engine.Run(2.9f);
		Assert.DoesNotContain("NotificationExitAnimation", panel.played);
		Engine.Run(0.2f);
		Assert.Equal("NotificationExitAnimation", panel.playing);

		Engine.Run(1f);
		// An eliminated Socker completes the enemies objective: the complete icon replaces the
		// progress one and its own animation plays within 1.1 s. The panel leaves 4.1 s after the
		// count.
		level.manager.EnemiesCount(EnemyType.Socker);
		Transform complete = level.notification.transform.Find("IconComplete");
		Assert.True(complete.gameObject.activeSelf);
		Assert.False(level.notification.transform.Find("IconProgress").gameObject.activeSelf);
		Assert.Equal("enemiesObjective_yes", complete.GetComponent<tk2dSprite>().CurrentSprite.name);
		Engine.Run(1.1f);
		Assert.Equal("IconCompleteAnimation", complete.Find("Icon").GetComponent<Animation>().playing);
		Engine.Run(3f);
		Assert.Equal("NotificationExitAnimation", panel.playing);

		// A completion while the panel slides out comes in and leaves again.
		level.manager.TrashCount(TrashType.Can, TrashClass.Metal);
		// This can is the second trash after the bottle at the start, so it completes the trash
		// objective.
		Assert.Equal("NotificationEnterAnimation", panel.playing);
		Engine.Run(4.1f);
		Assert.Equal("NotificationExitAnimation", panel.playing);
	}

	[Fact]
	public void TheBatteriesEmptyOneByOneTheLastFailsTheMissionAndARestartRefillsThem()
	{
		LevelHost level = new LevelHost(1, 2);
		Engine.Run(1.1f);
		Transform bar = level.healthBar.transform;
		// Lives start at 3. The first DecreaseLife plays Battery2's animator and the second leaves
		// it on battery2Off. Status stays isPlaying until the third call reaches 0 and sets
		// isFailed.
		level.healthBar.SendMessage("DecreaseLife");
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Assert.True(bar.Find("Battery2").GetComponent<tk2dSpriteAnimator>().Playing);
		level.healthBar.SendMessage("DecreaseLife");
		Assert.Equal("battery2Off", bar.Find("Battery2").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);
		level.healthBar.SendMessage("DecreaseLife");
		Assert.Equal(0, level.healthBar.GetMopLifes());
		Assert.Equal(MissionStatus.isFailed, MissionManagerScript.missionStatus);

		LevelHost.Status(MissionStatus.isRestarted);
		// A restart refills to 3 with Battery1 back on battery1On. UnloadBattery then drops
		// straight to 0 and leaves Battery0 on battery1Off.
		Assert.Equal(3, level.healthBar.GetMopLifes());
		Assert.Equal("battery1On", bar.Find("Battery1").GetComponent<tk2dSprite>().CurrentSprite.name);
		level.healthBar.SendMessage("UnloadBattery");
		Assert.Equal(0, level.healthBar.GetMopLifes());
		Assert.Equal("battery1Off", bar.Find("Battery0").GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	static LevelHost Paused()
	{
		// The platform is set before the level is built. The helper then runs to isPlaying, clicks
		// the pause button and waits 0.3 s.
		Engine.platform = RuntimePlatform.WindowsPlayer;
		LevelHost level = new LevelHost(1, 2);
		Engine.Run(1.1f);
		Engine.Mouse(level.pauseButton);
		Engine.Run(0.3f);
		return level;
	}

	[Fact]
	public void ThePauseButtonPausesWithTheBriefingAndPauseOrCancelContinues()
	{
		LevelHost level = new LevelHost(1, 2);
		Engine.Frame();
		// The pause button's renderer is off in the first frame and on once the mission plays.
		Assert.False(level.pauseButton.GetComponent<Renderer>().enabled);
		Engine.Run(1.1f);
		Assert.True(level.pauseButton.GetComponent<Renderer>().enabled);
		// Two bottles reach the trash goal of 2, so the pause briefing shows trashObjective_yes.
		level.manager.TrashCount(TrashType.Bottle, TrashClass.Glass);
		level.manager.TrashCount(TrashType.Bottle, TrashClass.Glass);

		Engine.platform = RuntimePlatform.WindowsPlayer;
		Engine.Mouse(level.pauseButton);
		Engine.Run(0.6f);
		// Paused means timeScale 0 and the pause menu at local x 7.5. The briefing list is shown
		// without its mission title, with each icon in its current state, and the pause button is
		// hidden.
		Assert.Equal(MissionStatus.isPaused, MissionManagerScript.missionStatus);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(7.5f, level.pauseMenu.transform.localPosition.x);
		Transform list = level.briefing.transform.Find("List");
		Assert.True(list.gameObject.activeSelf);
		Assert.False(list.Find("MissionText").gameObject.activeSelf);
		Assert.Equal("trashObjective_yes", list.Find("Objective1/Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("enemiesObjective_no", list.Find("Objective2/Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(level.pauseButton.GetComponent<Renderer>().enabled);

		Press(KeyCode.Escape);
		Engine.Run(0.3f);
		// Escape continues: status returns to isPlaying, timeScale to 1, and the list and
		// background are hidden.
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(list.gameObject.activeSelf);
		Assert.False(level.background.activeSelf);
	}

	[Fact]
	public void ThePadMovesOverTheFiveButtonsAndSubmitPressesOne()
	{
		LevelHost level = Paused();
		Transform menu = level.pauseMenu.transform;
		// The highlight starts on Continue. Down reaches Restart and two Tabs reach Music. Right
		// from Music passes Sound and wraps to Continue, and left from Continue goes back to
		// Sound.
		Assert.Equal(Color.cyan, menu.Find("ContinueButton").GetComponent<tk2dSprite>().color);
		Push("Vertical", -1f);
		Assert.Equal(Color.cyan, menu.Find("RestartButton").GetComponent<tk2dSprite>().color);
		Press(KeyCode.Tab);
		Press(KeyCode.Tab);
		Assert.Equal(Color.cyan, menu.Find("MusicButton").GetComponent<tk2dSprite>().color);
		Push("Horizontal", 1f);
		Push("Horizontal", 1f);
		Assert.Equal(Color.cyan, menu.Find("ContinueButton").GetComponent<tk2dSprite>().color);
		Push("Horizontal", -1f);
		Assert.Equal(Color.cyan, menu.Find("SoundButton").GetComponent<tk2dSprite>().color);

		Press(KeyCode.Return);
		// Return presses Sound: SFX mute turns on, the sprite becomes soundOffBtn, and the game
		// stays paused.
		Assert.True(GameAudio.isSFXMute);
		Assert.Equal("soundOffBtn", menu.Find("SoundButton").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(MissionStatus.isPaused, MissionManagerScript.missionStatus);
	}

	[Fact]
	public void RestartFromThePauseMenuBringsANewMopAndRestartsTheMission()
	{
		LevelHost level = Paused();
		GameObject oldMop = GameObject.Find("Mop");
		Engine.Mouse(level.pauseMenu.transform.Find("RestartButton").gameObject);
		Engine.Run(0.3f);
		// This uses Unity's == rather than Assert.Null, because Unity's == treats a destroyed
		// object as null.
		Assert.True(oldMop == null);
		Assert.NotNull(GameObject.Find("Mop"));
		Assert.Equal(MissionStatus.isRestarted, MissionManagerScript.missionStatus);
		// Status is isRestarted with timeScale back to 1, and 1.1 s later the mission plays again.
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(1.1f);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);
	}

	[Fact]
	public void BackToLevelsAsksForTheMissionsMenuAndReopensTheZone()
	{
		LevelHost level = Paused();
		// L sets isFromGame, loads MissionsMenu and leaves the status at isNotPlaying.
		Press(KeyCode.L);
		Engine.Run(0.3f);
		Assert.True(MissionsSceneManager.isFromGame);
		Assert.Equal("MissionsMenu", Application.loadedLevelName);
		Assert.Equal(MissionStatus.isNotPlaying, MissionManagerScript.missionStatus);
	}
}

/*
 * Plays a level through to the finish and checks the results screen. Finished builds a level with
 * a chosen mix of objectives done and sets the mission status to finished. Each test then runs
 * time to watch the results enter, the checklist reveal its rows, the rating and the unlock key
 * appear, and the menu buttons answer mouse, keyboard and pad. Timings count from that status
 * change, with the results arriving between 5.8 and 6.1 s. Engine.Reset within a test starts a
 * second level on a fresh engine.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class EndOfMissionTests : GameTest
{
	/// <summary>A level played to the recycle base with the given objectives done (saved), then
	/// the results on screen.</summary>
	static LevelHost Finished(int trash, bool kill, bool keepBatteries = true, int mission = 2)
	{
		LevelHost level = new LevelHost(1, mission);
		Engine.Run(1.1f);
		// One frame with a touch in its Began phase, cleared before the next frame so that it
		// counts as a single tap.
		Engine.touches.Add(new Touch { phase = TouchPhase.Began });
		Engine.Frame();
		Engine.touches.Clear();
		// Each call counts one glass bottle; in these tests two bottles meet the trash objective
		// and zero do not.
		for (int i = 0; i < trash; i++) level.manager.TrashCount(TrashType.Bottle, TrashClass.Glass);
		if (kill) level.manager.EnemiesCount(EnemyType.Drante);
		// Two DecreaseLife messages fail the batteries objective, as the result rows below show.
		if (!keepBatteries)
		{
			level.healthBar.SendMessage("DecreaseLife");
			level.healthBar.SendMessage("DecreaseLife");
		}
		LevelHost.Status(MissionStatus.isFinished);
		return level;
	}

	/// <summary>
	/// Paths are relative to the list's List child, for example Objective1/Icon or
	/// Status/StatusText.
	/// </summary>
	static Transform Row(LevelHost level, string path) { return level.objectivesList.transform.Find("List/" + path); }

	[Fact]
	public void SixSecondsAfterTheFinishTheResultsEnterWithNextOnlyForHalfTheObjectivesDone()
	{
		// Only the trash objective is done out of three, so the icons read yes and no and Next
		// stays disabled at half alpha.
		LevelHost level = Finished(2, false, keepBatteries: false);
		Engine.Run(5.8f);
		Assert.False(level.background.activeSelf);
		Engine.Run(0.3f);
		Assert.True(level.background.activeSelf);
		Assert.Equal("ObjectivesListEnterAnimation", level.objectivesList.GetComponent<Animation>().playing);
		Assert.Equal("trashObjective_yes", Row(level, "Objective1/Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("enemiesObjective_no", Row(level, "Objective2/Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("Keep your batteries charged", Row(level, "Objective3/Description").GetComponent<tk2dTextMesh>().text);
		Assert.False(Row(level, "Objective4").gameObject.activeSelf);
		Assert.False(level.endMenu.transform.Find("NextButton").GetComponent<Collider2D>().enabled);
		Assert.Equal(0.5f, level.endMenu.transform.Find("NextButton").GetComponent<tk2dSprite>().color.a);

		Engine.Reset();
		// Mission 3 with trash and the kill done but the batteries lost, two of three objectives,
		// enables Next.
		LevelHost again = Finished(2, true, keepBatteries: false, mission: 3);
		Engine.Run(6.1f);
		Assert.True(again.endMenu.transform.Find("NextButton").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void TheChecklistRevealsTheRowsRatesTheMissionAndGivesItsKey()
	{
		LevelHost level = Finished(2, true);
		Engine.Run(6.1f);
		// Before the checklist animation event fires, the row icons are still hidden, yet the
		// rating and the achievement are already set.
		Assert.False(Row(level, "Objective1/Icon").gameObject.activeSelf);
		Assert.Equal(100.0, Social.progress["ACHIEVEMENT_ID_CRAZY_GOOD"]);
		Assert.Equal("Cleaned!", Row(level, "Status/StatusText").GetComponent<tk2dTextMesh>().text);

		// The clip's animation event.
		level.objectivesList.SendMessage("ShowChecklist");
		// Rows are revealed one at a time: after 0.6 s the first icon is up with its sound, and
		// the second is not yet.
		Engine.Run(0.6f);
		Assert.True(Row(level, "Objective1/Icon").gameObject.activeSelf);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxObjectiveComplete));
		Assert.False(Row(level, "Objective2/Icon").gameObject.activeSelf);
		Engine.Run(2.5f);
		Assert.True(Row(level, "Status/StatusText").gameObject.activeSelf);
		Engine.Run(0.6f);
		Assert.True(level.endMenu.GetComponent<Animation>().isPlaying);
		Assert.Equal("ObjectivesListResizeAnimation3", level.objectivesList.transform.Find("List").GetComponent<Animation>().playing);
		// The key flag stays 0 until the list has resized, then turns to 1 0.6 s later, with the
		// key sound playing.
		Assert.Equal(0, PlayerPrefs.GetInt("NZ1M2K"));
		Engine.Run(0.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("NZ1M2K"));
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxKeyComplete));
		// A key earned now comes piece by piece, then whole and shining.
		Engine.Run(0.7f);
		// 0.7 s after the flag is set, the key pieces are drawn but not the text; 3 s later the
		// text and the shine show as well.
		Transform key = level.endMenu.transform.Find("KeyPass");
		Assert.True(key.Find("KeyPieces/KeyPiece1").GetComponent<Renderer>().enabled);
		Assert.False(key.Find("TextMesh").GetComponent<Renderer>().enabled);
		Engine.Run(3f);
		Assert.True(key.Find("TextMesh").GetComponent<Renderer>().enabled);
		Assert.True(key.Find("Shine").GetComponent<Renderer>().enabled);
		Assert.Equal("Mission unlocked!", key.Find("TextMesh").GetComponent<tk2dTextMesh>().text);
		// With every objective done, Next ends up highlighted cyan.
		Assert.Equal(Color.cyan, level.endMenu.transform.Find("NextButton").GetComponent<tk2dSprite>().color);
	}

	[Fact]
	public void RatingsBelowCleanAreEnoughOrContaminated()
	{
		// Two of three objectives done, batteries kept, rate Clean enough and report no
		// achievement progress.
		LevelHost level = Finished(2, false);
		Engine.Run(6.1f);
		Assert.Equal("Clean enough", Row(level, "Status/StatusText").GetComponent<tk2dTextMesh>().text);
		Assert.Empty(Social.progress);

		Engine.Reset();
		// Nothing done rates Still contaminated.
		level = Finished(0, false, keepBatteries: false, mission: 3);
		Engine.Run(6.1f);
		Assert.Equal("Still contaminated", Row(level, "Status/StatusText").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void NextAsksForTheNextLevelOnceAndSetsLoading()
	{
		LevelHost level = Finished(2, true);
		Engine.Run(6.1f);
		GameObject next = level.endMenu.transform.Find("NextButton").gameObject;
		// Two clicks are sent, but Mission only moves from 2 to 3, so the second click asks for
		// nothing more.
		Engine.Mouse(next);
		Engine.Mouse(next);
		Engine.Run(0.7f);
		Assert.Equal(MissionStatus.isLoading, MissionManagerScript.missionStatus);
		Assert.Equal(3, GlobalVariables.Mission);
		Assert.True(GameObject.Find("Loading").transform.Find("InfoScreen").gameObject.activeSelf);
	}

	[Fact]
	public void RestartBringsANewMopAndResetsTheListAndBackGoesToTheZone()
	{
		LevelHost level = Finished(2, true);
		Engine.Run(6.1f);
		GameObject oldMop = GameObject.Find("Mop");
		Press(KeyCode.R);
		Engine.Run(0.7f);
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(oldMop == null);
		Assert.Equal(MissionStatus.isRestarted, MissionManagerScript.missionStatus);
		Assert.False(level.background.activeSelf);
		// The list is back at its starting local y of -2.25, ready for the next finish.
		Assert.Equal(-2.25f, level.objectivesList.transform.Find("List").localPosition.y);

		// The restarted level is finished again so that the Missions button can be tried on a
		// fresh results screen.
		Engine.Run(1.1f);
		LevelHost.Status(MissionStatus.isFinished);
		Engine.Run(6.1f);
		Engine.Mouse(level.endMenu.transform.Find("MissionsButton").gameObject);
		Engine.Run(0.7f);
		Assert.True(MissionsSceneManager.isFromGame);
		Assert.Equal("MissionsMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ThePadStartsInALevelWhoseSceneLeavesTheNextButtonUnset()
	{
		// Runs inside the level build, so the Fire TV controller starts with finalNext unset; the
		// test expects no logged error and Restart left white.
		LevelHost level = new LevelHost(1, 2, () => GameObject.Find("Cameras").GetComponent<AmazonFireTVController>().finalNext = null);
		Engine.Run(1.1f);
		Assert.Empty(Logged(LogType.Error));
		Assert.Equal(Color.white, level.endMenu.transform.Find("RestartButton").GetComponent<tk2dSprite>().color);
	}

	[Fact]
	public void ThePadMovesOverTheEndMenuAndSubmitLetsTheLoadedLevelIn()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		LevelHost level = Finished(2, true);
		Engine.Run(6.1f);
		level.objectivesList.SendMessage("ShowChecklist");
		Engine.Run(4.5f);
		Transform menu = level.endMenu.transform;
		// The highlight follows Tab and then the axes: Next to Missions, right to Restart, down
		// back to Missions, left to Next.
		Assert.Equal(Color.cyan, menu.Find("NextButton").GetComponent<tk2dSprite>().color);
		Press(KeyCode.Tab);
		Engine.Frame();
		Assert.Equal(Color.cyan, menu.Find("MissionsButton").GetComponent<tk2dSprite>().color);
		Push("Horizontal", 1f);
		Assert.Equal(Color.cyan, menu.Find("RestartButton").GetComponent<tk2dSprite>().color);
		Push("Vertical", -1f);
		Assert.Equal(Color.cyan, menu.Find("MissionsButton").GetComponent<tk2dSprite>().color);
		Push("Horizontal", -1f);
		Assert.Equal(Color.cyan, menu.Find("NextButton").GetComponent<tk2dSprite>().color);

		// The first Return starts loading; a second Return one second later is expected to let the
		// loaded Level_1_3 start playing.
		Press(KeyCode.Return);
		Engine.Run(0.7f);
		Assert.Equal(MissionStatus.isLoading, MissionManagerScript.missionStatus);
		Engine.Run(1f);
		Press(KeyCode.Return);
		Assert.Equal("Level_1_3", Application.loadedLevelName);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);
	}

	[Fact]
	public void TheInterstitialIsShownAtTheFinishOnlyWhenOneHasLoaded()
	{
		Finished(2, true);
		// With no ad loaded, nothing is shown within 2 s; with one available, it is shown between
		// 0.5 and 1.5 s after the finish.
		Engine.Run(2f);
		Assert.Equal(0, InterstitialAd.shown);

		Engine.Reset();
		InterstitialAd.adAvailable = true;
		Finished(2, true);
		Engine.Run(0.5f);
		Assert.Equal(0, InterstitialAd.shown);
		Engine.Run(1f);
		Assert.Equal(1, InterstitialAd.shown);
	}
}

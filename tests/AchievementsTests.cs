/*
 * Tests achievements end to end. Mission failures, finishes and a clean start are awarded either
 * to Social or, when GamePlay.androidversion is the Amazon store, to AGSAchievementsClient. The
 * main menu shows its achievements button and panel only once Social is signed in and has
 * descriptions. SignedInMenu seeds Social with descriptions and earned ids before it builds the
 * GameCenter object and opens the menu.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class AchievementsTests : GameTest
{
	[Fact]
	public void TenFailuresAtOneMissionAndACleanFinishAreAwardedAndReportedToTheStore()
	{
		LevelHost level = new LevelHost(1, 2);
		// 1.1 s of play brings the mission to isPlaying, as the next assert checks.
		Engine.Run(1.1f);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);
		// Nothing has failed or restarted yet, so the clean-mission award reports CRAZY_GOOD at
		// 100.
		TrophySystem.CleanMissionTrophy();
		Assert.Equal(100.0, Social.progress["ACHIEVEMENT_ID_CRAZY_GOOD"]);

		// Nine fail, restart and play cycles are one short of the award. The tenth failure below
		// reports it at 100, and the failure count in PlayerPrefs reads 10.
		for (int i = 0; i < 9; i++)
		{
			LevelHost.Status(MissionStatus.isFailed);
			LevelHost.Status(MissionStatus.isRestarted);
			LevelHost.Status(MissionStatus.isPlaying);
		}
		Assert.False(Social.progress.ContainsKey("ACHIEVEMENT_ID_YOU_NEED_AN_UPGRADE"));
		LevelHost.Status(MissionStatus.isFailed);
		Assert.Equal(100.0, Social.progress["ACHIEVEMENT_ID_YOU_NEED_AN_UPGRADE"]);
		Assert.Equal(10, PlayerPrefs.GetInt("T001Z1M2F"));

		// A failure or a restart since the level started: no clean-mission award.
		Social.progress.Clear();
		TrophySystem.CleanMissionTrophy();
		Assert.Empty(Social.progress);
	}

	[Fact]
	public void OnTheAmazonStoreProgressIsReportedAndTheMenuShowsTheStoresButton()
	{
		// androidversion is static and outlives this test, so the finally block puts GooglePlay
		// back even if an assert fails.
		GamePlay.androidversion = AndroidVersion.AmazonAppStore;
		try
		{
			AGSClient.Init(false, true, false);
			LevelHost level = new LevelHost(1, 2);
			Engine.Run(1.1f);
			LevelHost.Status(MissionStatus.isFailed);
			LevelHost.Status(MissionStatus.isRestarted);
			LevelHost.Status(MissionStatus.isFailed);
			// Two failures give 20, and ten give 100 below, so each failure is worth 10 points.
			// The loop runs i = 2 to 9, adding the other eight failures.
			Assert.Equal(20f, AGSAchievementsClient.progress["youneedanupgrade"]);
			for (int i = 2; i < 10; i++)
			{
				LevelHost.Status(MissionStatus.isRestarted);
				LevelHost.Status(MissionStatus.isFailed);
			}
			Assert.Equal(100f, AGSAchievementsClient.progress["youneedanupgrade"]);

			LevelHost.Status(MissionStatus.isFinished);
			Assert.Equal(10f, AGSAchievementsClient.progress["persistent"]);
			Assert.Equal(5f, AGSAchievementsClient.progress["selflove"]);
			// The finish saved the kept-batteries objective: 1 of zone 1's 30 objectives.
			TrophySystem.CheckZones();
			// One objective out of 30 is 3.33 %, and the client is expected to hold 3.
			Assert.Equal(3f, AGSAchievementsClient.progress["morethanclean"]);

			// Every award above went to the Amazon client, so Social.progress is still empty after
			// this call.
			TrophySystem.CleanMissionTrophy();
			Assert.Empty(Social.progress);

			// The main menu starts GameCircle and shows the store's button once it is ready.
			Engine.Reset();
			MainSceneHost scene = new MainSceneHost();
			scene.SkipIntro();
			Assert.True(AGSClient.IsServiceReady());
			Assert.All(scene.androidButton.GetComponentsInChildren<SpriteRenderer>(), r => Assert.True(r.enabled));
		}
		finally { GamePlay.androidversion = AndroidVersion.GooglePlay; }
	}

	/// <summary>
	/// The two descriptions and the earned ids are in Social before the GameCenter object is built
	/// and gets its frame, so they are already there when it runs.
	/// </summary>
	static MainSceneHost SignedInMenu(params string[] earned)
	{
		Social.descriptions.Add(new AchievementDescription { id = "grp.CRAZY_GOOD", title = "Crazy good", achievedDescription = "Clean a mission" });
		Social.descriptions.Add(new AchievementDescription { id = "grp.PSYCHOPATH", title = "Psychopath", achievedDescription = "Crush them all" });
		foreach (string id in earned) Social.ReportProgress(id, 100.0, null);
		Engine.Build(() => new GameObject("GameCenter", typeof(GameCenter)));
		Engine.Frame();
		MainSceneHost scene = new MainSceneHost();
		scene.SkipIntro();
		return scene;
	}

	[Fact]
	public void TheSignedInPlayerOpensThePanelWithTitlesAndTheEarnedOneLit()
	{
		MainSceneHost scene = SignedInMenu("grp.PSYCHOPATH");
		Assert.True(Social.localUser.authenticated);
		Assert.True(scene.achievements.activeSelf);

		scene.Click(scene.achievements);
		Assert.True(scene.panel.activeSelf);
		Transform first = scene.panel.transform.Find("Achievement (0)"), second = scene.panel.transform.Find("Achievement (1)");
		Assert.Equal("Crazy good", first.Find("Title").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Crush them all", second.Find("Description").GetComponent<tk2dTextMesh>().text);
		// Only PSYCHOPATH was earned, so the first entry stays gray and the second is lit white.
		Assert.Equal(Color.gray, first.GetComponentInChildren<SpriteRenderer>().color);
		Assert.Equal(Color.white, second.GetComponentInChildren<SpriteRenderer>().color);

		// A second click on the same button closes the panel.
		scene.Click(scene.achievements);
		Assert.False(scene.panel.activeSelf);
	}

	[Fact]
	public void TheAchievementsButtonShowsOnlyOnceSignedInWithDescriptions()
	{
		MainSceneHost scene = new MainSceneHost();
		scene.SkipIntro();
		// With no sign-in and no descriptions, the achievements button is hidden and every
		// renderer of the store button is off.
		Assert.False(scene.achievements.activeSelf);
		Assert.All(scene.androidButton.GetComponentsInChildren<SpriteRenderer>(), r => Assert.False(r.enabled));

		Engine.Reset();
		scene = SignedInMenu();
		Assert.True(scene.achievements.activeSelf);
		Assert.All(scene.androidButton.GetComponentsInChildren<SpriteRenderer>(), r => Assert.True(r.enabled));
	}
}

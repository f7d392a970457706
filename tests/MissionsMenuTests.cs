/*
 * Saves progress into PlayerPrefs, builds the missions menu with MissionsHost and checks the zone
 * map's cleaning indicators and locks, opening a zone, and the mission list's texts, status
 * sprites and locks. It also checks choosing and loading a mission, the carousel, and the debug
 * unlock script. Input comes from host clicks, Engine's mouse and Push or Press, and time from
 * Engine.Run.
 */
using UnityEngine;
using Xunit;

public class MissionsMenuTests : GameTest
{
	[Fact]
	public void TheZoneMapShowsEachZonesCleaningInTwentyPercentStepsAndUnlocksTheNextZone()
	{
		// Zone 1 has every objective of all ten missions done. Zone 2 has none done but every
		// mission keyed. Zone 3 has missions 1 and 2 fully done and mission 3 one of three.
		for (int m = 1; m <= 10; m++)
		{
			MissionsHost.Save(1, m, 3);
			MissionsHost.Save(2, m, 0, key: true);
		}
		MissionsHost.Save(3, 1, 3);
		MissionsHost.Save(3, 2, 3);
		MissionsHost.Save(3, 3, 1);
		MissionsHost host = new MissionsHost();
		Engine.Frame();

		// Zone 1 shows 100 and zone 2 shows 0, so keys alone add nothing. Zone 3 has 7 of 30
		// objectives, about 23 percent, which lands on the 20 step.
		Assert.Equal("cleaningIndicator_100", host.Indicator(1));
		Assert.Equal("cleaningIndicator_0", host.Indicator(2));
		Assert.Equal("cleaningIndicator_20", host.Indicator(3));
		Assert.Equal("Zone 3", host.world.transform.Find("ZoneIndicator/3/Text").GetComponent<tk2dTextMesh>().text);
		Assert.False(host.ZoneLocked(2));
		Assert.False(host.ZoneLocked(3));
		// Zones 2 and 3 are open but zone 4 stays locked while zone 3 is only partly done.
		Assert.True(host.ZoneLocked(4));
		Engine.Run(2f);
		Assert.Equal(1f, host.world.transform.localScale.x);
	}

	[Fact]
	public void TheDemoUnlocksEveryZone()
	{
		// The static version is restored in finally, so later tests run the full game even if an
		// assert fails.
		GamePlay.version = Version.DEMO;
		try
		{
			MissionsHost host = new MissionsHost();
			Engine.Frame();
			Assert.False(host.ZoneLocked(5));
		}
		finally { GamePlay.version = Version.FULL; }
	}

	[Fact]
	public void AnUnlockedZoneOpensItsMissionsALockedOneWarnsAndCancelGoesBack()
	{
		// Mission 1 has two objectives done, and mission 3 has none done but a key.
		MissionsHost.Save(1, 1, 2);
		MissionsHost.Save(1, 3, 0, key: true);
		MissionsHost host = new MissionsHost();
		Engine.Frame();

		host.Click(host.zoneButtons[1]);
		// A click on locked zone 2 sets the tooltip text and plays the negative sound.
		Assert.Equal("This zone is locked", host.tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().text);
		Assert.True(GameAudio.SFXIsPlaying("negative"));

		host.Click(host.zoneButtons[0]);
		Engine.Run(0.5f);
		// Opening zone 1 stores it in GlobalVariables.Zone and in the ZoneID pref, and plays
		// showMissionsAnim.
		Assert.Equal(1, GlobalVariables.Zone);
		Assert.Equal(1, PlayerPrefs.GetInt("ZoneID"));
		Assert.Equal("showMissionsAnim", host.missions.GetComponent<Animation>().playing);
		Transform first = host.missionButtons[0].transform;
		Assert.Equal("Mission", first.Find("MissionText").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Collect the trash", first.Find("Objectives/Obj1").GetComponent<tk2dTextMesh>().text);
		// Objective 1, saved done, shows status0 and objective 3, not done, shows status9. The
		// mission button itself shows status0.
		Assert.Equal("status0", first.Find("Objectives/Obj1/status").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("status9", first.Find("Objectives/Obj3/status").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("status0", first.GetComponent<SpriteRenderer>().sprite.name);
		// Mission 1 done unlocks mission 2; mission 2 not done keeps 3 locked; mission 3's key unlocks 4.
		Assert.False(host.MissionLocked(2));
		Assert.True(host.MissionLocked(3));
		Assert.False(host.MissionLocked(4));
		Assert.True(host.MissionLocked(5));

		Engine.platform = RuntimePlatform.WindowsPlayer;
		Engine.Run(1f);
		// Escape with the missions open hides them and clears the objective texts. A second Escape
		// a second later loads MainScene.
		Press(KeyCode.Escape);
		Engine.Run(0.3f);
		Assert.Equal("hideMissionsAnim", host.missions.GetComponent<Animation>().playing);
		Assert.Equal("", host.missionButtons[0].transform.Find("Objectives/Obj1").GetComponent<tk2dTextMesh>().text);
		Engine.Run(1f);
		Press(KeyCode.Escape);
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheHighlightedZoneIsSavedForEveryZoneAndSubmitOpensIt()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		MissionsHost host = new MissionsHost();
		Engine.Frame();
		// Four steps right from zone 1 reach zone 5. ZoneID follows the highlight and only the
		// highlighted zone's highlight sprite is on. Tab then wraps back to zone 1.
		for (int i = 0; i < 4; i++) Push("Horizontal", 1f);
		Assert.Equal(5, PlayerPrefs.GetInt("ZoneID"));
		Assert.True(host.zoneButtons[4].GetComponentInChildren<SpriteRenderer>().enabled);
		Assert.False(host.zoneButtons[3].GetComponentInChildren<SpriteRenderer>().enabled);

		Press(KeyCode.Tab);
		Assert.Equal(1, PlayerPrefs.GetInt("ZoneID"));
		Press(KeyCode.Return);
		Engine.Run(0.5f);
		Assert.Equal(1, GlobalVariables.Zone);
	}

	MissionsHost OpenZoneOne()
	{
		// Mission 1 saved done unlocks mission 2, and 1.5 s lets the list come in.
		MissionsHost.Save(1, 1, 3);
		MissionsHost host = new MissionsHost();
		Engine.Frame();
		host.Click(host.zoneButtons[0]);
		Engine.Run(1.5f);
		return host;
	}

	[Fact]
	public void AClickOnAnUnlockedMissionStartsItOnceAndALockedOneWarns()
	{
		MissionsHost host = OpenZoneOne();
		// Mission 3 stays locked because mission 2 is not done.
		host.Click(host.missionButtons[2]);
		Assert.Equal("This mission is locked", host.tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().text);

		host.Click(host.missionButtons[1]);
		Assert.Equal(2, GlobalVariables.Mission);
		Assert.Equal("scaleAnim", host.missionButtons[1].GetComponent<Animation>().playing);
		// A second click during the scale animation does not start it again, so played holds one
		// entry. After 0.6 s the info screen shows with zone 1 music, and Level_1_2 loads once
		// activation is allowed.
		host.Click(host.missionButtons[1]);
		Assert.Single(host.missionButtons[1].GetComponent<Animation>().played);
		Engine.Run(0.6f);
		LoadingScript loading = GameObject.Find("Loading").GetComponent<LoadingScript>();
		Assert.True(loading.transform.Find("InfoScreen").gameObject.activeSelf);
		Assert.Equal(GameAudio.Zone1MusicName, GameAudio.Instance.music.clip.name);
		loading.GetAsync().allowSceneActivation = true;
		Engine.Frame();
		Assert.Equal("Level_1_2", Application.loadedLevelName);
	}

	[Fact]
	public void TheCarouselMovesByDragAndPadAndRemembersTheChoicePerZone()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		MissionsHost host = OpenZoneOne();
		SwipeControl swipe = host.missions.GetComponentInChildren<SwipeControl>();
		float first = host.missionButtons[0].transform.position.x;

		// A drag of two parts to the left brings mission 3 in.
		Engine.mousePosition = new Vector3(900, 300, 0);
		Engine.mouseButtons[0] = true;
		Engine.Frame();
		// The pointer moves left by two partWidth plus 10 pixels, just over two parts.
		Engine.mousePosition = new Vector3(900 - 2 * swipe.partWidth - 10, 300, 0);
		Engine.Frame();
		Engine.mouseButtons[0] = false;
		Engine.Run(1f);
		// Zone 1's saved position becomes 2 and smoothValue eases to about 2 within a second, and
		// the mission list has moved left.
		Assert.Equal(2, GlobalVariables.currentValueSwipe[0]);
		Assert.InRange(swipe.smoothValue, 1.9f, 2.0f);
		Assert.True(host.missionButtons[0].transform.position.x < first);

		Push("Horizontal", 1f);
		// Right adds one more, to index 3, which is mission 4; zone 2's saved position stays 0.
		Assert.Equal(3, GlobalVariables.currentValueSwipe[0]);
		Engine.Run(1f);
		Assert.InRange(swipe.smoothValue, 2.9f, 3.0f);
		Assert.Equal(0, GlobalVariables.currentValueSwipe[1]);

		// Mission 4 is locked: Submit warns.
		Press(KeyCode.Return);
		Assert.Equal("This mission is locked", host.tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void TheDebugUnlockClearsTheSavedGameAndKeysTheChosenZones()
	{
		PlayerPrefs.SetInt("NZ1M1O1S", 1);
		// UnlockZonesScript with Zone2 clears the saved objective, sets NZ2M20K to 1 and leaves
		// NZ3M1K at 0.
		Engine.Build(() => new GameObject("Unlock").AddComponent<UnlockZonesScript>().unlockZones = UnlockZones.Zone2);
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("NZ1M1O1S"));
		Assert.Equal(1, PlayerPrefs.GetInt("NZ2M20K"));
		Assert.Equal(0, PlayerPrefs.GetInt("NZ3M1K"));

		Engine.Reset();
		// After Engine.Reset NZ1M1K reads 1, and ResetGame then clears it to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("NZ1M1K"));
		Engine.Build(() => new GameObject("Unlock").AddComponent<UnlockZonesScript>().unlockZones = UnlockZones.ResetGame);
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("NZ1M1K"));
	}
}

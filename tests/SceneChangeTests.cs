/*
 * Checks how scenes are asked for through SceneChangeManager and the LoadingScript,
 * LoadSceneScript and InfoSceneScript components. Each case builds a Loading object, sets
 * GlobalVariables.Zone and Mission, calls a load method, then runs frames or allows the async load
 * to activate before reading Application.loadedLevelName. Level scenes are named
 * Level_zone_mission. Music, running sounds, tips and the continue button are checked along the
 * way.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneChangeTests : GameTest
{
	/// <summary>
	/// With inLevel, the Loading object is parented under a CameraInterface child of a Cameras
	/// object; otherwise it has no parent. One frame runs so that its script starts before the
	/// caller asks for a scene.
	/// </summary>
	static LoadingScript BuildLoading(bool inLevel)
	{
		LoadingScript loading = null;
		Engine.Build(() =>
		{
			GameObject cameras = new GameObject("Cameras", typeof(Camera));
			loading = LoadingHost.Build(inLevel ? MainSceneHost.Child("CameraInterface", cameras).transform : null).AddComponent<LoadingScript>();
		});
		Engine.Frame();
		return loading;
	}

	[Fact]
	public void TheMenusAndLevelsAreAskedForByNameWithTheirMusic()
	{
		BuildLoading(false);
		GameAudio.SFXPlay(GameAudio.SfxRecycleBase, true, 1f);
		// Asking for the levels menu shows the picture screen, stops a looping sound and switches
		// to the menu music; the scene is loaded 0.1 s later.
		SceneChangeManager.LoadLevelsScene();
		Assert.True(GameObject.Find("Loading").transform.Find("PictureScreen").gameObject.activeSelf);
		Assert.False(GameAudio.SFXIsPlaying(GameAudio.SfxRecycleBase));
		Assert.Equal(GameAudio.MainMenuMusicName, GameAudio.Instance.music.clip.name);
		Engine.Run(0.1f);
		Assert.Equal("MissionsMenu", Application.loadedLevelName);

		BuildLoading(true);
		GlobalVariables.Zone = 3;
		GlobalVariables.Mission = 4;
		SceneChangeManager.LoadGameScene();
		Assert.Equal(GameAudio.Zone3MusicName, GameAudio.Instance.music.clip.name);
		// A level load waits until its async operation may activate, so the test allows activation
		// before running time.
		GameObject.Find("Loading").GetComponent<LoadingScript>().GetAsync().allowSceneActivation = true;
		Engine.Run(0.1f);
		Assert.Equal("Level_3_4", Application.loadedLevelName);

		// No such level: nothing at all.
		BuildLoading(true);
		// Mission 11 is past mission 10, the last one that LoadNextLevel treats as having no
		// successor.
		GlobalVariables.Mission = 11;
		SceneChangeManager.LoadGameScene();
		Assert.False(GameObject.Find("Loading").transform.Find("InfoScreen").gameObject.activeSelf);
		Assert.Equal(GameAudio.Zone3MusicName, GameAudio.Instance.music.clip.name);

		SceneChangeManager.LoadMainMenuScene();
		Engine.Run(0.1f);
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheNextLevelIsTheNextMissionOrTheMissionsMenuPastTheLastAndTheDemosLimit()
	{
		BuildLoading(true);
		GlobalVariables.Zone = 2;
		GlobalVariables.Mission = 4;
		// From zone 2, mission 4, the next level is Level_2_5.
		SceneChangeManager.LoadNextLevel();
		GameObject.Find("Loading").GetComponent<LoadingScript>().GetAsync().allowSceneActivation = true;
		Engine.Run(0.1f);
		Assert.Equal("Level_2_5", Application.loadedLevelName);

		BuildLoading(true);
		// From mission 10 the missions menu loads instead, and it needs no activation to be
		// allowed.
		GlobalVariables.Mission = 10;
		SceneChangeManager.LoadNextLevel();
		Engine.Run(0.1f);
		Assert.Equal("MissionsMenu", Application.loadedLevelName);

		// In the demo with 3 levels unlocked, moving on from mission 3 goes back to the menu. The
		// finally restores the full version and 10 unlocked levels for other tests.
		GamePlay.version = Version.DEMO;
		GlobalVariables.levelsUnlocked = 3;
		try
		{
			BuildLoading(true);
			GlobalVariables.Mission = 3;
			SceneChangeManager.LoadNextLevel();
			Engine.Run(0.1f);
			Assert.Equal("MissionsMenu", Application.loadedLevelName);
		}
		finally
		{
			GamePlay.version = Version.FULL;
			GlobalVariables.levelsUnlocked = 10;
		}
	}

	[Fact]
	public void ALevelsLoadingScreenShowsALocalizedTipAndWaitsForTheContinueButton()
	{
		LoadingScript loading = BuildLoading(true);
		GlobalVariables.Zone = 2;
		GlobalVariables.Mission = 3;
		SceneChangeManager.LoadGameScene();
		Transform info = loading.transform.Find("InfoScreen");
		// Exactly one of Tip0 to Tip9 is shown, from the set the test accepts for zone 2, and its
		// text is the English one.
		GameObject[] shown = Enumerable.Range(0, 10).Select(i => info.Find("Tip" + i).gameObject).Where(t => t.activeSelf).ToArray();
		GameObject tip = Assert.Single(shown);
		Assert.Contains(tip.name, new[] { "Tip0", "Tip1", "Tip2", "Tip3", "Tip4", "Tip5", "Tip9" });
		Assert.Equal("Tap to play", tip.GetComponentInChildren<tk2dTextMesh>().text);

		GameObject button = info.Find("Anchor/ContinueButton").gameObject;
		// The continue button's collider starts off and comes on after 1 s. The load animation is
		// then hidden, the continue sprite is scaled between 0.2 and 0.25, and no level is loaded
		// yet.
		Assert.False(button.GetComponent<Collider2D>().enabled);
		Engine.Run(1f);
		Assert.True(button.GetComponent<Collider2D>().enabled);
		Assert.False(info.Find("Anchor/Load").gameObject.activeSelf);
		Assert.True(info.Find("Anchor/ContinueSprite").GetComponent<tk2dSprite>().enabled);
		Assert.InRange(info.Find("Anchor/ContinueSprite").localScale.x, 0.2f, 0.25f);
		Assert.Equal("", Application.loadedLevelName);

		// With the status set to isLoading, clicking the button sets it to playing, and the level
		// is loaded on the next frame.
		MissionManagerScript.missionStatus = MissionStatus.isLoading;
		Engine.Mouse(button);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);
		Engine.Frame();
		Assert.Equal("Level_2_3", Application.loadedLevelName);
	}

	[Fact]
	public void ReturnWhileLoadingLetsTheLevelIn()
	{
		LoadingScript loading = BuildLoading(true);
		GlobalVariables.Zone = 1;
		GlobalVariables.Mission = 1;
		SceneChangeManager.LoadGameScene();
		Engine.Run(0.5f);
		MissionManagerScript.missionStatus = MissionStatus.isLoading;
		// Return pressed 0.5 s into the load, with the status isLoading, loads Level_1_1 without a
		// button click.
		Press(KeyCode.Return);
		Assert.Equal("Level_1_1", Application.loadedLevelName);
	}

	[Fact]
	public void TheLoadingScenesScriptsLoadTheLevelTheirCallerSet()
	{
		// LoadSceneScript loads the level named in GlobalVariables.loadLevelAsync, and its picture
		// screen is scaled to 1.001 on the first frame.
		GlobalVariables.loadLevelAsync = "Level_4_2";
		Engine.Build(() =>
		{
			GameObject screen = MainSceneHost.Child("LoadScene", new GameObject("Camera", typeof(Camera)), typeof(LoadSceneScript));
			MainSceneHost.Child("Load", MainSceneHost.Child("PictureScreen", screen), typeof(tk2dSpriteAnimator));
		});
		Engine.Frame();
		Assert.Equal(1.001f, GameObject.Find("PictureScreen").transform.localScale.x);
		Engine.Run(0.1f);
		Assert.Equal("Level_4_2", Application.loadedLevelName);

		GlobalVariables.Zone = 5;
		// For zone 5 with currentInfoScreen 4, InfoSceneScript shows Tip5 and hides Tip4. The new
		// level waits for activation even after the button turns on.
		GlobalVariables.currentInfoScreen = 4;
		GlobalVariables.loadLevelAsync = "Level_5_1";
		InfoSceneScript infoScene = null;
		Engine.Build(() => infoScene = LoadingHost.Build().AddComponent<InfoSceneScript>());
		Engine.Run(1f);
		Assert.True(infoScene.transform.Find("InfoScreen/Tip5").gameObject.activeSelf);
		Assert.False(infoScene.transform.Find("InfoScreen/Tip4").gameObject.activeSelf);
		Assert.True(infoScene.transform.Find("InfoScreen/Anchor/ContinueButton").GetComponent<Collider2D>().enabled);
		Assert.Equal("Level_4_2", Application.loadedLevelName);
		infoScene.GetAsync().allowSceneActivation = true;
		Engine.Frame();
		Assert.Equal("Level_5_1", Application.loadedLevelName);

		GlobalVariables.loadLevelAsync = "Level_3_1";
		// A registered LoadingScreen scene with a LoadingScript loads the level named in
		// loadLevelAsync within 0.1 s, with no call from the test.
		Engine.RegisterScene("LoadingScreen", () => LoadingHost.Build().AddComponent<LoadingScript>());
		Engine.LoadScene("LoadingScreen");
		Engine.Run(0.1f);
		Assert.Equal("Level_3_1", Application.loadedLevelName);
	}
}

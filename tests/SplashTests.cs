/*
 * Loads the splash scene and checks what its first frame sets up: the unlocked levels, the version
 * flag, the language, the interstitial time, the cloud animation and the menu music. It then
 * follows the timed hand-off to the main scene.
 */
using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
	[Fact]
	public void SplashSetsTheFlagsPlaysTheMenuMusicAndAsksForTheMainSceneAfterTheClouds()
	{
		Engine.RegisterScene("SplashScene", SplashHost.Build);
		Engine.LoadScene("SplashScene");
		Animation cloud = GameObject.Find("Main Camera").transform.Find("cloud").GetComponent<Animation>();
		// The cloud clip is set to 2 s, which fixes when the logo starts. The globals are cleared
		// so that the asserts show the splash setting them.
		cloud.lengths["movingCloud"] = 2f;
		GlobalVariables.levelsUnlocked = 0;
		GlobalVariables.Version = "";
		Engine.Frame();

		Assert.Equal(10, GlobalVariables.levelsUnlocked);
		Assert.Equal("N", GlobalVariables.Version);
		Assert.Equal("English", SplashScene.language.name);
		Assert.True(GamePlay.lastInterstitialTime > 0);
		Assert.Equal("movingCloud", cloud.playing);
		Assert.True(GameAudio.Instance.music.isPlaying);
		Assert.Equal(GameAudio.MainMenuMusicName, GameAudio.Instance.music.clip.name);

		// The clouds play for 2 s, then the logo; 3.5 s later the clouds hide, 4 s after that
		// the main scene is asked for.
		Engine.Run(2.1f);
		tk2dSpriteAnimator logo = GameObject.Find("Main Camera").transform.Find("logoAnimator").GetComponent<tk2dSpriteAnimator>();
		Assert.True(logo.Playing);
		Engine.Run(3.5f);
		Assert.Equal("movingCloudHide", cloud.playing);
		// 3.8 s into the last 4 s wait, the splash scene is still loaded; 0.3 s later, at 4.1 s,
		// the main scene is.
		Engine.Run(3.8f);
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Engine.Run(0.3f);
		Assert.Equal("MainScene", Application.loadedLevelName);
	}
}

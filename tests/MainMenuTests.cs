/*
 * Drives the main menu scene built by MainSceneHost with simulated time, collider contacts, clicks
 * and key or pad input. It checks the intro's order of events, the one-second rule for skipping
 * it, the buttons' sprites and sounds, the credits panel, the pad highlight and quitting. Each
 * test builds a new MainSceneHost, and its constructor resets the static intro flags, so no test
 * sees another's intro state.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void IntroWalksTheEnemyDropsTheTowerPansAndBringsInTheLogoMopAndPulsingButtons()
	{
		MainSceneHost scene = new MainSceneHost();
		tk2dSpriteAnimator enemy = scene.enemy.GetComponent<tk2dSpriteAnimator>();
		tk2dSpriteAnimator mop = scene.mop.GetComponent<tk2dSpriteAnimator>();
		Engine.Frame();
		Assert.Equal("enemyWalking", enemy.CurrentClip.name);
		Assert.False(scene.logo.activeSelf);
		Engine.Run(0.5f);
		Assert.True(scene.enemy.transform.position.x > 0.2f);

		// Contact with the bridge and then with the tower moves the enemy through its collision
		// and platform clips. The tower contact also starts the mop falling, gives
		// inestablePlatform a Rigidbody2D and sets FallStructures' gravity scale to 0.5.
		Engine.Contact(scene.enemy.GetComponent<Collider2D>(), scene.bridge.GetComponent<Collider2D>());
		Assert.Equal("enemyCollision", enemy.CurrentClip.name);
		Engine.Contact(scene.enemy.GetComponent<Collider2D>(), scene.tower.GetComponent<Collider2D>());
		Assert.Equal("enemyPlatform", enemy.CurrentClip.name);
		Assert.Equal("mopFalling", mop.CurrentClip.name);
		Assert.NotNull(GameObject.Find("inestablePlatform").GetComponent<Rigidbody2D>());
		Assert.Equal(0.5f, GameObject.Find("FallStructures").GetComponent<Rigidbody2D>().gravityScale);
		Engine.Run(0.1f);
		Assert.True(scene.cameras.GetComponent<Animation>().isPlaying);
		Assert.False(scene.logo.activeSelf);

		// About a second after the pan starts, the logo appears and animates. 0.1 s later the mop
		// emerges at (32, 6, 0) and its Rigidbody2D is gone.
		Engine.Run(1f);
		Assert.True(scene.logo.activeSelf);
		Assert.True(scene.logo.GetComponent<Animation>().isPlaying);
		Engine.Run(0.1f);
		Assert.Equal("mopEmerging", mop.CurrentClip.name);
		Assert.Equal(new Vector3(32, 6, 0), scene.mop.transform.position);
		Assert.Null(scene.mop.GetComponent<Rigidbody2D>());
		Engine.Run(1.5f);
		Assert.True(scene.buttons.GetComponent<Animation>().isPlaying);
		Engine.Run(0.7f);
		// Play's scale must have moved off 0.24 and still lie between 0.2 and 0.245, which shows
		// the pulse is running.
		Assert.NotEqual(0.24f, scene.play.transform.localScale.x);
		Assert.InRange(scene.play.transform.localScale.x, 0.2f, 0.245f);
	}

	[Fact]
	public void TheTowerPushesTheMopThroughTheFloorForASecondAndThenLetsItGo()
	{
		MainSceneHost scene = new MainSceneHost();
		// A long camera pan: the logo and the Mop's coming out wait for its end.
		scene.cameras.GetComponent<Animation>().lengths[""] = 10;
		Engine.Frame();
		Engine.Contact(scene.enemy.GetComponent<Collider2D>(), scene.tower.GetComponent<Collider2D>());
		// 1.1 s after the tower contact the mop is a trigger with a Rigidbody2D, and one second
		// later both are undone.
		Engine.Run(1.1f);
		Assert.True(scene.mop.GetComponent<CircleCollider2D>().isTrigger);
		Assert.NotNull(scene.mop.GetComponent<Rigidbody2D>());
		Engine.Run(1f);
		Assert.False(scene.mop.GetComponent<CircleCollider2D>().isTrigger);
		Assert.Null(scene.mop.GetComponent<Rigidbody2D>());
		// Each was scheduled once, not again on every pushed frame.
		Assert.False(scene.enemy.GetComponent<enemyCrushed>().IsInvoking("DestroyMop"));
		// The position read here must not change over the next second, so nothing keeps pushing
		// the released mop.
		float x = scene.mop.transform.position.x;
		Engine.Run(1f);
		Assert.Equal(x, scene.mop.transform.position.x);
		Assert.False(scene.mop.GetComponent<CircleCollider2D>().isTrigger);
	}

	[Fact]
	public void AClickSkipsTheIntroOnlyAfterTheFirstSecond()
	{
		MainSceneHost scene = new MainSceneHost();
		Engine.Frame();
		// A click before the first second has passed leaves skipIntro false.
		scene.Click(scene.logo);
		Assert.False(LogoAnimation.skipIntro);

		Engine.Run(1f);
		// After a second the same click skips the intro: the logo shows at once, the camera jumps
		// to local x 32.2 with the back sound, and the buttons' animation is playing within 1.8 s.
		scene.Click(scene.logo);
		Assert.True(LogoAnimation.skipIntro);
		Assert.True(scene.logo.activeSelf);
		Assert.Equal(32.2f, scene.cameras.transform.localPosition.x);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxBack));
		Engine.Run(1.8f);
		Assert.True(scene.buttons.GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void ClicksOnTheButtonsPlayOnceAndOpenAndCloseTheCredits()
	{
		MainSceneHost scene = new MainSceneHost();
		scene.SkipIntro();

		// The first click on credits opens the panel and arrow, shows sprite 1 and plays the
		// credits sound. The second click closes the panel, restores sprite 0 and plays back.
		scene.Click(scene.credits);
		Assert.True(scene.creditsPanel.activeSelf);
		Assert.True(scene.arrow.activeSelf);
		Assert.Same(scene.manager.spButtonsCredits[1], scene.credits.GetComponent<SpriteRenderer>().sprite);
		Assert.True(GameAudio.SFXIsPlaying("credits"));
		scene.Click(scene.credits);
		Assert.False(scene.creditsPanel.activeSelf);
		Assert.Same(scene.manager.spButtonsCredits[0], scene.credits.GetComponent<SpriteRenderer>().sprite);
		Assert.True(GameAudio.SFXIsPlaying("back"));

		// The counter shows MissionsMenu is loaded exactly once, 0.2 s after the click. The
		// picture screen appears at once and the main menu music keeps playing.
		int loads = 0;
		Engine.RegisterScene("MissionsMenu", () => loads++);
		scene.Click(scene.play);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxContinue));
		Assert.True(scene.pictureScreen.activeSelf);
		Engine.Run(0.2f);
		Assert.Equal("MissionsMenu", Application.loadedLevelName);
		Assert.Equal(1, loads);
		Assert.Equal(GameAudio.MainMenuMusicName, GameAudio.Instance.music.clip.name);
	}

	[Fact]
	public void PadAndKeysStepTheHighlightPressOnReleaseCloseWithCancelAndQuit()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		MainSceneHost scene = new MainSceneHost();
		Engine.Frame();
		// Escape during the intro, before any skip, must not quit.
		Press(KeyCode.Escape);
		Assert.False(Engine.quitRequested);
		scene.SkipIntro();
		Material play = scene.play.GetComponent<Renderer>().material, credits = scene.credits.GetComponent<Renderer>().material;
		Assert.Equal(Color.cyan, play.color);

		Push("Horizontal", 1f);
		Assert.Equal(Color.cyan, credits.color);
		Assert.Equal(Color.white, play.color);
		// Two buttons only while the achievements button is hidden: the step wraps to play.
		Push("Vertical", 1f);
		Assert.Equal(Color.cyan, play.color);
		Press(KeyCode.Tab);
		Assert.Equal(Color.cyan, credits.color);

		// Return presses the highlighted credits button. The first Escape only closes its panel
		// and leaves credits highlighted, and a second Escape with nothing open asks to quit.
		Press(KeyCode.Return);
		Assert.True(scene.creditsPanel.activeSelf);
		Press(KeyCode.Escape);
		Assert.False(scene.creditsPanel.activeSelf);
		Assert.Equal(Color.cyan, credits.color);
		Assert.False(Engine.quitRequested);

		Press(KeyCode.Escape);
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void CancelWithNoPanelOpenDoesNothing()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		// With a joystick name set, JoystickButton1 is pressed as cancel. A second after the skip
		// it must neither quit nor open a panel, and play keeps the highlight.
		Engine.joystickNames = new[] { "Controller (XBOX 360 For Windows)" };
		MainSceneHost scene = new MainSceneHost();
		scene.SkipIntro();
		Engine.Run(1f);

		Press(KeyCode.JoystickButton1);
		Assert.False(Engine.quitRequested);
		Assert.False(scene.creditsPanel.activeSelf);
		Assert.False(scene.panel.activeSelf);
		Assert.Equal(Color.cyan, scene.play.GetComponent<Renderer>().material.color);
	}
}

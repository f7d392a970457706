/*
 * Drives the Mop through its states and checks the game's input mapping. Each test builds a level
 * through Level or LevelHost, feeds keys, touches, mouse buttons, axes, messages and contacts
 * through Engine, and moves time on with Engine.Run or Engine.Frame. It then asserts on the Mop's
 * status, velocity, clip, sounds, lives and mission status. Level is the shared start: it sets a
 * desktop platform, builds a floor inside the scene callback, puts the Mop on it, lets a second
 * pass and reports the floor contact, so most tests begin with the Mop idle on the ground.
 * Contacts are reported through Touch and Engine.Contact rather than left to physics.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Set only when LevelHost runs Level's callback. Tests touch it again to land the Mop, or
	/// destroy it to leave the Mop with no ground.
	/// </summary>
	GameObject floor;

	/// <summary>A level with a floor under the Mop, played from its first second on, with the
	/// keyboard of a desktop.</summary>
	LevelHost Level(int zone = 1)
	{
		// Set before LevelHost builds the level, so the key presses in these tests are read as a
		// desktop keyboard; the input tests change the platform themselves.
		Engine.platform = RuntimePlatform.WindowsPlayer;
		// The floor exists only once LevelHost has run this callback, which must happen before the
		// Touch call below uses the floor field.
		LevelHost level = new LevelHost(zone, 2, () =>
		{
			floor = new GameObject("Floor", typeof(BoxCollider2D));
			// A 100-by-1 box centred at y = -0.5 has its top face at y = 0, just under the Mop
			// placed at y = 0.5.
			floor.GetComponent<BoxCollider2D>().size = new Vector2(100, 1);
			floor.transform.position = new Vector3(0, -0.5f, 0);
		});
		level.mop.transform.position = new Vector3(0, 0.5f, 0);
		// Time runs past the level's first second before the floor contact is reported, so the
		// first test can expect isIdle right away.
		Engine.Run(1.1f);
		Touch(level, floor);
		return level;
	}

	/// <summary>
	/// Hands the harness a contact between the Mop's own collider and the other object's collider
	/// without waiting on physics. The phase defaults to Enter; the water test passes Exit to leave
	/// the water.
	/// </summary>
	static void Touch(LevelHost level, GameObject other, ContactPhase phase = ContactPhase.Enter)
	{
		Engine.Contact(level.mop.GetComponent<Collider2D>(), other.GetComponent<Collider2D>(), phase);
	}

	static MopStatus Status(LevelHost level) { return level.mopScript.GetMopStatus(); }
	static Vector2 Velocity(LevelHost level) { return level.mop.GetComponent<Rigidbody2D>().velocity; }
	static string Clip(LevelHost level) { return level.mop.transform.Find("AnimatedSprite").GetComponent<tk2dSpriteAnimator>().CurrentClip.name; }

	[Fact]
	public void OnLandAction1RunsJumpsAndJumpsAgainInTheAirOnlyOnce()
	{
		LevelHost level = Level();
		Assert.Equal(MopStatus.isIdle, Status(level));
		// The first Action1 on the ground starts the run and its two sounds; after one second the
		// x speed is expected to be 4.
		Press(KeyCode.Space);
		Assert.Equal(MopStatus.isRunning, Status(level));
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxMopLetsGo));
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxRun));
		Engine.Run(1f);
		Assert.Equal(4f, Velocity(level).x);

		// A second press while running is a jump of 9 upward, and it stops the run sound.
		Press(KeyCode.Space);
		Assert.Equal(MopStatus.isJumping, Status(level));
		Assert.Equal(9f, Velocity(level).y);
		Assert.False(GameAudio.SFXIsPlaying(GameAudio.SfxRun));
		// The up arrow in the air is the one extra jump: y becomes 12 while x keeps 4.
		Press(KeyCode.UpArrow);
		Assert.Equal(new Vector2(4, 12), Velocity(level));
		// With the velocity zeroed, a third press (W) leaves it at zero, which shows that no
		// second air jump is given.
		level.mop.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Press(KeyCode.W);
		Assert.Equal(Vector2.zero, Velocity(level));

		// In the air the Mop falls; the floor lands it and the landing clip's end runs again.
		Engine.Run(0.5f);
		Assert.Equal(MopStatus.isFalling, Status(level));
		Touch(level, floor);
		Assert.Equal(MopStatus.isLanding, Status(level));
		Engine.Run(1.1f);
		Assert.Equal(MopStatus.isRunning, Status(level));
	}

	[Fact]
	public void AWallAheadCrashesARampSlidesAWallInTheAirIsClimbedAndJumpedOff()
	{
		LevelHost level = Level();
		Press(KeyCode.Space);
		// A block at x = 0.95, level with the Mop at y = 0.5, stands ahead of it. Touching it
		// crashes the Mop with a push of -9.5 on x.
		GameObject block = new GameObject("Block", typeof(BoxCollider2D));
		block.transform.position = new Vector3(0.95f, 0.5f, 0);
		Touch(level, block);
		Assert.Equal(MopStatus.isCrashing, Status(level));
		Assert.Equal(-9.5f, Velocity(level).x);
		// The block is removed before time passes; 1.1 s later the Mop is expected to be running
		// again.
		Object.DestroyImmediate(block);
		Engine.Run(1.1f);
		Assert.Equal(MopStatus.isRunning, Status(level));

		// With a contact named RampFloor, Action1 gives sliding and its sound instead of a jump.
		GameObject ramp = new GameObject("RampFloor", typeof(BoxCollider2D));
		ramp.transform.position = new Vector3(0, -0.5f, 0);
		Touch(level, ramp);
		Press(KeyCode.Space);
		Assert.Equal(MopStatus.isSliding, Status(level));
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxSliding));

		// Off the ground, against a wall on the right: it climbs, and Action1 kicks it off.
		Object.DestroyImmediate(ramp);
		Object.DestroyImmediate(floor);
		// The JumpingEnemy message lifts the Mop into the air (the messages test shows it as a
		// jump), and the floor is gone, so the wall at x = 0.95 is met off the ground.
		level.mopScript.SendMessage("JumpingEnemy");
		GameObject wall = new GameObject("Wall", typeof(BoxCollider2D));
		wall.transform.position = new Vector3(0.95f, 0.5f, 0);
		Touch(level, wall);
		Assert.Equal(MopStatus.isClimbing, Status(level));
		// The wall jump pushes away from the wall on the right: -7 on x and 9 up.
		Assert.Equal("Climbing", Clip(level));
		Press(KeyCode.Space);
		Assert.Equal(MopStatus.isJumpingWall, Status(level));
		Assert.Equal(new Vector2(-7, 9), Velocity(level));
	}

	[Fact]
	public void Action2OrADragLeavesTheLineItHangsFrom()
	{
		LevelHost level = Level(zone: 5);
		GameObject post = new GameObject("ZipLinePost");
		// The connectors at x = -3 and x = 3, at height 2, are placed before the line is built, so
		// the line has its two ends when its script starts.
		MainSceneHost.Child("ConnectorL", post).transform.localPosition = new Vector3(-3, 2, 0);
		MainSceneHost.Child("ConnectorR", post).transform.localPosition = new Vector3(3, 2, 0);
		GameObject line = null;
		// The line gets a trigger edge collider and a ZipLine component inside Engine.Build; the
		// following frame lets them start before the Mop meets the line.
		Engine.Build(() =>
		{
			line = MainSceneHost.Child("Line", post, typeof(LineRenderer), typeof(EdgeCollider2D), typeof(ZipLine));
			line.GetComponent<EdgeCollider2D>().isTrigger = true;
		});
		Engine.Frame();
		// The hang is reported through the Mop's HangingCollider child, not its main collider;
		// while hanging, the body is kinematic.
		Collider2D hanging = level.mop.transform.Find("HangingCollider").GetComponent<Collider2D>();
		Engine.Contact(hanging, line.GetComponent<Collider2D>());
		Assert.Equal(MopStatus.isHanging, Status(level));
		Assert.True(level.mop.GetComponent<Rigidbody2D>().isKinematic);

		// Holding LeftShift for one frame is Action2. The Mop drops with (6, -5), its body is no
		// longer kinematic, and the line's collider is off.
		Engine.keys.Add(KeyCode.LeftShift);
		Engine.Frame();
		Assert.Equal(MopStatus.isFalling, Status(level));
		Assert.Equal(new Vector2(6, -5), Velocity(level));
		Assert.False(level.mop.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(line.GetComponent<Collider2D>().enabled);
		Engine.keys.Remove(KeyCode.LeftShift);
		// 0.1 s after the key is released, the line's collider is on again.
		Engine.Run(0.1f);
		Assert.True(line.GetComponent<Collider2D>().enabled);

		// The Hanging message puts the Mop back on the line without a contact. A touch moved 5 on
		// x for one frame is the drag that drops it.
		level.mopScript.SendMessage("Hanging");
		Engine.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(5, 0) });
		Engine.Frame();
		Engine.touches.Clear();
		Assert.Equal(MopStatus.isFalling, Status(level));
		Assert.False(line.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void InWaterTheMopFloatsSwimsAttacksAndJumpsOut()
	{
		LevelHost level = Level();
		// A trigger named Water makes the Mop float and starts the DiveParticle_A particles.
		GameObject water = new GameObject("Water", typeof(BoxCollider2D));
		water.GetComponent<Collider2D>().isTrigger = true;
		Touch(level, water);
		Assert.Equal(MopStatus.isFloating, Status(level));
		Assert.True(GameObject.Find("DiveParticle_A").GetComponent<ParticleSystem>().isPlaying);

		// Holding Space: after 0.15 s the Mop swims with (2, 1.5), and after 0.3 s more with (1,
		// 4).
		Engine.keys.Add(KeyCode.Space);
		Engine.Run(0.15f);
		Assert.Equal(MopStatus.isSwimming, Status(level));
		Assert.Equal(new Vector2(2, 1.5f), Velocity(level));
		Engine.Run(0.3f);
		Assert.Equal(new Vector2(1, 4), Velocity(level));
		// One frame with no key held comes before the D press.
		Engine.keys.Remove(KeyCode.Space);
		Engine.Frame();

		// D is the attack in water, with its sound; 1.1 s later the Mop floats again.
		Press(KeyCode.D);
		Assert.Equal(MopStatus.isAttackingInWater, Status(level));
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxAttackingInWater));
		Engine.Run(1.1f);
		Assert.Equal(MopStatus.isFloating, Status(level));

		// Leaving the water (Exit phase) throws the Mop out with a jump of (6, 12).
		Touch(level, water, ContactPhase.Exit);
		Assert.Equal(MopStatus.isJumping, Status(level));
		Assert.Equal(new Vector2(6, 12), Velocity(level));
	}

	[Fact]
	public void AHitInTheWaterThatTakesTheLastBatteryExplodesTheMop()
	{
		LevelHost level = Level();
		GameObject water = new GameObject("Water", typeof(BoxCollider2D));
		water.GetComponent<Collider2D>().isTrigger = true;
		Touch(level, water);
		// Two DecreaseLife messages take the Mop from 3 lives to 1, and DamageUp then takes the
		// last. 0.4 s later the Mop is exploding with the water version of the clip.
		level.healthBar.SendMessage("DecreaseLife");
		level.healthBar.SendMessage("DecreaseLife");
		level.mopScript.SendMessage("DamageUp");
		Engine.Run(0.4f);
		Assert.Equal(MopStatus.isExploiting, Status(level));
		Assert.Equal("PreExplotionWater", Clip(level));
	}

	[Fact]
	public void OnATouchScreenATapThatAlsoClicksJumpsOnce()
	{
		LevelHost level = Level();
		Press(KeyCode.Space);
		Engine.Run(1f);
		// In one frame a touch begins and the left mouse button is down, as a touch screen reports
		// both. The test expects a single jump of (4, 9) from it.
		Engine.touches.Add(new Touch { phase = TouchPhase.Began });
		Engine.mouseButtons[0] = true;
		Engine.Frame();
		Engine.touches.Clear();
		Engine.mouseButtons[0] = false;
		Assert.Equal(MopStatus.isJumping, Status(level));
		Assert.Equal(new Vector2(4, 9), Velocity(level));
	}

	[Fact]
	public void ContactsByNameTurnTheMopMarkTheBaseAndSalute()
	{
		LevelHost level = Level();
		Press(KeyCode.Space);
		Assert.False(level.mopScript.GetEnteringBase());

		// A trigger named ChangingDirection turns the Mop left: GetMopRight is false, scale x goes
		// negative and the status becomes landing.
		GameObject turn = new GameObject("ChangingDirection", typeof(BoxCollider2D));
		turn.GetComponent<Collider2D>().isTrigger = true;
		Touch(level, turn);
		Assert.False(level.mopScript.GetMopRight());
		Assert.Equal(MopStatus.isLanding, Status(level));
		Assert.True(level.mop.transform.localScale.x < 0);

		// A trigger tagged RecycleBase sets the entering-base flag and turns off the base's own
		// collider.
		GameObject recycleBase = new GameObject("Base", typeof(BoxCollider2D)) { tag = "RecycleBase" };
		recycleBase.GetComponent<Collider2D>().isTrigger = true;
		Touch(level, recycleBase);
		Assert.True(level.mopScript.GetEnteringBase());
		Assert.False(recycleBase.GetComponent<Collider2D>().enabled);

		// A trigger named Saluting starts the salute; 1.9 s later the salute sound is playing.
		GameObject salute = new GameObject("Saluting", typeof(BoxCollider2D));
		salute.GetComponent<Collider2D>().isTrigger = true;
		Touch(level, salute);
		Assert.Equal(MopStatus.isSaluting, Status(level));
		Engine.Run(1.9f);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxMopDada));
	}

	[Fact]
	public void SignRouteDiscoversThePlace()
	{
		// This level has no floor. The three objectives are (type, object, count), and the
		// SignRoute contact is expected to complete the first one, discovering a place.
		LevelHost level = new LevelHost(1, 2, null, (ObjectiveType.Discover, ObjectType.Place, 1), (ObjectiveType.Maintain, ObjectType.Health, 1), (ObjectiveType.Maintain, ObjectType.Health, 1));
		Engine.Run(1.1f);
		GameObject sign = new GameObject("SignRoute", typeof(BoxCollider2D));
		sign.GetComponent<Collider2D>().isTrigger = true;
		Touch(level, sign);
		Assert.Equal(ObjectiveStatus.Complete, level.manager.GetObjectiveStatus()[0]);
	}

	[Fact]
	public void AMineBlowsTheMopUpUnlessTheShieldIsOnAndTheDieFloorToo()
	{
		LevelHost level = Level();
		GameObject mine = new GameObject("Mine", typeof(BoxCollider2D));
		mine.GetComponent<Collider2D>().isTrigger = true;
		// With the shield on, the mine contact leaves the mission playing.
		level.mopScript.SendMessage("SetPowerUpActive", PowerUpActive.Shield);
		Assert.Equal(PowerUpActive.Shield, level.mopScript.GetPowerUpActive());
		Touch(level, mine);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);

		level.mopScript.SendMessage("SetPowerUpActive", PowerUpActive.None);
		// Without the shield the same mine blows the Mop up at once. Lives drop to 0, the mission
		// fails, the Pieces child shows and Mine is stored as the current collider.
		Touch(level, mine);
		Assert.Equal(MopStatus.isExploiting, Status(level));
		Assert.Equal(MissionStatus.isFailed, MissionManagerScript.missionStatus);
		Assert.Equal(0, level.healthBar.GetMopLifes());
		Assert.True(level.mop.transform.Find("Pieces").gameObject.activeSelf);
		Assert.Equal("Mine", level.mopScript.GetCurrentCollider());

		// Engine.Reset clears the first level before a fresh one is built for the DieFloor case.
		Engine.Reset();
		level = Level();
		// A DieFloor trigger fails the mission, throws the Mop up with (0, 15) and turns off its
		// collider.
		GameObject pool = new GameObject("DieFloor", typeof(BoxCollider2D));
		pool.GetComponent<Collider2D>().isTrigger = true;
		Touch(level, pool);
		Assert.Equal(MissionStatus.isFailed, MissionManagerScript.missionStatus);
		Assert.Equal(new Vector2(0, 15), Velocity(level));
		Assert.False(level.mop.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void DamageStumblesForASecondAndTheLastBatteryExplodesAndRespawnsTheMop()
	{
		LevelHost level = Level();
		Press(KeyCode.Space);
		// The Mop is moved to x = 7, so the respawn check below at (0, 0.5, 0) is a real move
		// back.
		level.mop.transform.position = new Vector3(7, 0.5f, 0);
		// One hit leaves 2 of 3 lives and a stumbling, kicked Mop. It is still kicked at 0.8 s and
		// no longer kicked at 1.3 s.
		level.mopScript.SendMessage("EnemyDamage");
		Assert.Equal(MopStatus.isStumbling, Status(level));
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Assert.True(level.mopScript.GetIsKicked());
		Engine.Run(0.8f);
		Assert.True(level.mopScript.GetIsKicked());
		Engine.Run(0.5f);
		Assert.False(level.mopScript.GetIsKicked());
		Assert.Equal(MopStatus.isRunning, Status(level));

		// DeepWaterDamage takes the second life and EnemyDamage the last, so the Mop explodes and
		// the mission fails.
		level.mopScript.SendMessage("DeepWaterDamage");
		level.mopScript.SendMessage("EnemyDamage");
		Assert.Equal(MopStatus.isExploiting, Status(level));
		Assert.Equal(MissionStatus.isFailed, MissionManagerScript.missionStatus);
		Assert.Equal("PreExplotion", Clip(level));
		// The old body is kept so it can be checked after the respawn; a destroyed object compares
		// equal to null under the engine's overloaded ==.
		GameObject old = level.mop;
		Engine.Run(1.1f);
		// The burst body stays where it is.
		Assert.Equal(0f, old.GetComponent<Rigidbody2D>().gravityScale);
		Assert.True(old.transform.Find("Pieces").gameObject.activeSelf);
		Assert.True(old.transform.Find("AfterExplotionSmoke").GetComponent<ParticleEmitter>().emit);
		// 2.5 s later the old Mop is destroyed and a new object named Mop stands at the start. The
		// mission is restarted, and 1.1 s after that it is playing with 3 lives.
		Engine.Run(2.5f);
		Assert.True(old == null);
		GameObject mop = GameObject.Find("Mop");
		Assert.Equal(new Vector3(0, 0.5f, 0), mop.transform.position);
		Assert.Equal(MissionStatus.isRestarted, MissionManagerScript.missionStatus);
		Engine.Run(1.1f);
		Assert.Equal(MissionStatus.isPlaying, MissionManagerScript.missionStatus);
		Assert.Equal(3, level.healthBar.GetMopLifes());
	}

	[Fact]
	public void InTheBossSceneTheNewMopStandsAtTheArenasStart()
	{
		LevelHost level = Level();
		// The static flag is restored in finally so that later tests see a normal scene.
		GlobalVariables.isBossScene = true;
		try
		{
			// In a boss scene, SetRestart is expected to place the new Mop at x = 235.
			level.mopScript.SendMessage("SetRestart");
			Assert.Equal(235f, GameObject.Find("Mop").transform.position.x);
		}
		finally { GlobalVariables.isBossScene = false; }
	}

	[Fact]
	public void MessagesFromOtherScriptsBounceRefillIdleAndTurnTheMop()
	{
		LevelHost level = Level();
		// JumpingEnemy bounces the Mop with (4, 6), lower than the 9 of a normal jump.
		level.mopScript.SendMessage("JumpingEnemy");
		Assert.Equal(MopStatus.isJumping, Status(level));
		Assert.Equal(new Vector2(4, 6), Velocity(level));
		level.mopScript.SendMessage("Idle");
		Assert.Equal(MopStatus.isIdle, Status(level));


		Press(KeyCode.Space);
		// SetMopDirection false turns the Mop left and lands it, as the ChangingDirection contact
		// does.
		level.mopScript.SendMessage("SetMopDirection", false);
		Assert.False(level.mopScript.GetMopRight());
		Assert.Equal(MopStatus.isLanding, Status(level));
		// Saluting also makes the body kinematic.
		level.mopScript.SendMessage("Saluting");
		Assert.Equal(MopStatus.isSaluting, Status(level));
		Assert.True(level.mop.GetComponent<Rigidbody2D>().isKinematic);

		// A particle hit on the Mop's 3D child is damage.
		level.mop.transform.Find("Mop3D").SendMessage("OnParticleCollision", new GameObject("Jet"));
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Assert.True(level.mopScript.GetIsKicked());
		// FullEnergy refills the Mop to 3 lives by the next frame.
		level.mopScript.SendMessage("FullEnergy");
		Engine.Frame();
		Assert.Equal(3, level.healthBar.GetMopLifes());
	}

	[Fact]
	public void TheGamesButtonsAndAxesAnswerForTheKeyboardAndEachPadFamily()
	{
		// On Windows with no pad named, Space is Submit and Action1, both down and held, while
		// Action2 stays false.
		Engine.platform = RuntimePlatform.WindowsPlayer;
		Engine.keys.Add(KeyCode.Space);
		Assert.True(GameControl.isButtonDown("Submit") && GameControl.isButtonDown("Action1") && GameControl.isButton("Action1"));
		Assert.False(GameControl.isButtonDown("Action2"));
		// After a frame, with the key released, Action1 reads as up.
		Engine.Frame();
		Engine.keys.Clear();
		Assert.True(GameControl.isButtonUp("Action1"));
		// Escape answers for Cancel, Pause and Quit.
		Engine.keys.Add(KeyCode.Escape);
		Assert.True(GameControl.isButtonDown("Cancel") && GameControl.isButtonDown("Pause") && GameControl.isButtonDown("Quit"));
		Engine.keys.Clear();
		// With no pad name, Horizontal is read from the axis named "Horizontal Xbox". Once a pad
		// name is set, it is read from plain "Horizontal", which gives 0.5 even though the other
		// axis still holds -1.
		Engine.axes["Horizontal Xbox"] = -1f;
		Assert.Equal(-1f, GameControl.GetAxisRaw("Horizontal"));
		Engine.joystickNames = new[] { "Controller (XBOX 360 For Windows)" };
		Engine.axes["Horizontal"] = 0.5f;
		Assert.Equal(0.5f, GameControl.GetAxisRaw("Horizontal"));
		// With that pad named, JoystickButton7 is Pause on Windows.
		Engine.keys.Add(KeyCode.JoystickButton7);
		Assert.True(GameControl.isButtonDown("Pause"));
		Engine.keys.Clear();

		// On a Mac each pad family has its own button numbers and axes, told apart by its name.
		Engine.platform = RuntimePlatform.OSXPlayer;
		// Button 1 is Action1 for the pad named "Wireless Controller" but not for the other two
		// names, which need buttons 14 and 16.
		Engine.keys.Add(KeyCode.JoystickButton1);
		Engine.joystickNames = new[] { "Wireless Controller" };
		Assert.True(GameControl.isButtonDown("Action1") && GameControl.isButton("Action1"));
		Engine.joystickNames = new[] { "PLAYSTATION(R)3 Controller" };
		Assert.False(GameControl.isButtonDown("Action1"));
		Engine.keys.Add(KeyCode.JoystickButton14);
		Assert.True(GameControl.isButtonDown("Action1"));
		Engine.joystickNames = new[] { "Xbox 360 Wired Controller" };
		Assert.False(GameControl.isButtonDown("Action1"));
		Engine.keys.Add(KeyCode.JoystickButton16);
		Assert.True(GameControl.isButtonDown("Action1"));
		// Both vertical axes are set, and the pad name picks which one is read: 1 from the OSX
		// axis for the wired name, -1 from the PS4 axis for "Wireless Controller".
		Engine.axes["Vertical Xbox OSX"] = 1f;
		Engine.axes["Vertical PS4"] = -1f;
		Assert.Equal(1f, GameControl.GetAxisRaw("Vertical"));
		Engine.joystickNames = new[] { "Wireless Controller" };
		Assert.Equal(-1f, GameControl.GetAxisRaw("Vertical"));

		// Android reads only the back key, so Submit never comes from there.
		Engine.platform = RuntimePlatform.Android;
		Engine.keys.Add(KeyCode.Return);
		Assert.False(GameControl.isButtonDown("Submit"));
	}

	[Fact]
	public void TheHintsSwapForTheConnectedPadOrForTouch()
	{
		tk2dSprite jump = null, shift = null, touch = null;
		// Three hint sprites tagged ControllerButton start on keyboard art.
		Engine.Build(() =>
		{
			jump = new GameObject("Hint").AddComponent<tk2dSprite>();
			shift = new GameObject("Hint2").AddComponent<tk2dSprite>();
			touch = new GameObject("Button1_H").AddComponent<tk2dSprite>();
			foreach (tk2dSprite hint in new[] { jump, shift, touch }) hint.tag = "ControllerButton";
			jump.SetSprite("Space_keyboard");
			shift.SetSprite("shift_keyboard");
			touch.SetSprite("Space_keyboard");
		});
		Engine.platform = RuntimePlatform.WindowsPlayer;
		// On Windows with no pad, ChangeButtons keeps the keyboard sprite.
		GameControl.ChangeButtons();
		Assert.Equal("Space_keyboard", jump.CurrentSprite.name);

		Engine.joystickNames = new[] { "Wireless Controller" };
		// A new GameControl object with "Wireless Controller" connected swaps the hints to that
		// pad's art after one frame.
		Engine.Build(() => new GameObject("GameControl", typeof(GameControl)));
		Engine.Frame();
		Assert.Equal("buttonX_ps", jump.CurrentSprite.name);
		Assert.Equal("buttonSquare_ps", shift.CurrentSprite.name);

		// On Android, Button1_H changes to holdTouch while Hint keeps its pad sprite.
		Engine.platform = RuntimePlatform.Android;
		GameControl.ChangeButtons();
		Assert.Equal("holdTouch", touch.CurrentSprite.name);
		Assert.Equal("buttonX_ps", jump.CurrentSprite.name);
	}
}

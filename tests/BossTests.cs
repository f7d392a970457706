/*
 * Tests the boss arena in LevelHost(5, 10). The first test follows BossScriptLevel from below the
 * arena through its rise, roar, movement, attacks, lost lives and explosion to the mission's
 * finish, and checks that a restart brings it back. OneLifeBoss sets up BossScript, the boss that
 * falls to a single hit, for the next two tests. The last test follows the arena's track segments
 * as they are recycled upward.
 */
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	[Fact]
	public void TheBossRisesAttacksLosesItsLivesToTheJetsExplodesAndComesBackOnRestart()
	{
		BossArena arena = null;
		LevelHost level = new LevelHost(5, 10, () =>
		{
			arena = new BossArena();
			new GameObject("RecycleBase") { tag = "RecycleBase" };
		});
		Engine.Build(() =>
		{
			foreach (string name in new[] { "MainCamera", "BackCamera", "FrontCamera" })
				MainSceneHost.Child(name, level.cameras, typeof(Camera), typeof(tk2dCamera));
			arena.Cameras(level.cameras);
			level.cameras.AddComponent<BossCamerasScript>();
		});
		level.mop.transform.position = new Vector3(240, 5, 0);
		Engine.Run(1.1f);
		BossScriptLevel boss = arena.boss.GetComponent<BossScriptLevel>();
		tk2dSpriteAnimator head = arena.boss.transform.Find("Head").GetComponent<tk2dSpriteAnimator>();
		// Before the Mop touches it, the boss waits below the arena at y = -9.
		Assert.Equal(-9f, arena.boss.transform.position.y);

		// The Mop's first contact raises it, it roars and the arena starts moving.
		Engine.Contact(arena.boss.GetComponent<Collider>(), level.mop.transform.Find("Mop3D").GetComponent<Collider>());
		Assert.True(level.mop.transform.Find("Mop3D").GetComponent<Rigidbody>().isKinematic);
		// After 2 s the boss is just under y = 0 and roaring. By 3.8 s it is idle and moving, the
		// safe platforms are hidden, and within the next second the Levels move down.
		Engine.Run(2f);
		Assert.InRange(arena.boss.transform.position.y, -0.4f, -0.2f);
		Assert.Equal("Roar", head.CurrentClip.name);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxBossRoar));
		Engine.Run(1.8f);
		Assert.Equal("Idle", head.CurrentClip.name);
		Assert.Equal(BossStatus.isMoving, boss.GetStatus());
		Assert.False(arena.safePlatforms.activeSelf);
		float y = arena.levels.transform.position.y;
		Engine.Run(1f);
		Assert.True(arena.levels.transform.position.y < y);

		// Every 10 s it attacks the side the Mop is heading for.
		Engine.Run(9.3f);
		Assert.Equal(BossStatus.isAttacking, boss.GetStatus());
		Assert.Equal("Attack", head.CurrentClip.name);
		Assert.True(head.GetComponent<tk2dSprite>().FlipX);
		Engine.Run(0.7f);
		Assert.True(arena.boss.transform.Find("Head/ParticleSystemR").GetComponent<ParticleSystem>().isPlaying);
		Engine.Run(3.5f);
		Assert.Equal(BossStatus.isMoving, boss.GetStatus());

		// Each jet hit costs a life; a hit while it roars costs nothing.
		boss.SendMessage("OnParticleCollision", level.mop);
		boss.SendMessage("OnParticleCollision", level.mop);
		Assert.Equal("bossLifeSquare_off", arena.boss.transform.Find("Health/Life5").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.NotEqual("bossLifeSquare_off", arena.boss.transform.Find("Health/Life4").GetComponent<tk2dSprite>().CurrentSprite.name);
		// Four lives remain, and Defeat sends five hits 1.7 s apart. Afterwards the boss is
		// exploding and the safe platforms are back.
		Engine.Run(1.7f);
		arena.Defeat();
		Assert.Equal(BossStatus.isExploiting, boss.GetStatus());
		Assert.True(arena.safePlatforms.activeSelf);
		// The mission is finished 3 s later. After 4 s more the boss is destroyed and the Mop
		// salutes.
		Engine.Run(3f);
		Assert.Equal(MissionStatus.isFinished, MissionManagerScript.missionStatus);
		Engine.Run(4f);
		Assert.Equal(BossStatus.isDestroyed, boss.GetStatus());
		Assert.Equal(MopStatus.isSaluting, level.mopScript.GetMopStatus());

		// A restart puts the boss back in isEnter at y = -9, with Life5 on again.
		LevelHost.Status(MissionStatus.isRestarted);
		Assert.Equal(BossStatus.isEnter, boss.GetStatus());
		Assert.Equal(-9f, arena.boss.transform.position.y);
		Assert.Equal("bossLifeSquare_on", arena.boss.transform.Find("Health/Life5").GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	/// <summary>The one-life boss in its arena, a second into the level.</summary>
	static BossArena OneLifeBoss(out LevelHost level)
	{
		BossArena arena = null;
		// Builds the arena with BossScript in place of the default BossScriptLevel.
		LevelHost host = new LevelHost(5, 10, () => arena = new BossArena(typeof(BossScript)));
		// Its roar shakes the arena's camera, here switched off.
		Engine.Build(() =>
		{
			arena.Cameras(host.cameras);
			host.cameras.AddComponent<BossCamerasScriptLevel>().enabled = false;
		});
		Engine.Run(1.1f);
		level = host;
		return arena;
	}

	[Fact]
	public void TheOneLifeBossRisesAndFallsToASingleHit()
	{
		BossArena arena = OneLifeBoss(out LevelHost level);
		// The boss starts at (4, -9, 0), below the arena.
		Assert.Equal(new Vector3(4, -9, 0), arena.boss.transform.position);
		Engine.Contact(arena.boss.GetComponent<Collider>(), level.mop.transform.Find("Mop3D").GetComponent<Collider>());
		Engine.Run(4f);
		Assert.InRange(arena.boss.transform.position.y, -0.4f, -0.2f);
		// One hit after the rise is enough: 12 s later the mission is finished and the Mop
		// salutes.
		arena.boss.SendMessage("OnParticleCollision", level.mop);
		Engine.Run(12f);
		Assert.Equal(MissionStatus.isFinished, MissionManagerScript.missionStatus);
		Assert.Equal(MopStatus.isSaluting, level.mopScript.GetMopStatus());
	}

	[Fact]
	public void AHitWhileTheOneLifeBossStillRisesExplodesItAndItStaysDown()
	{
		BossArena arena = OneLifeBoss(out LevelHost level);
		Engine.Contact(arena.boss.GetComponent<Collider>(), level.mop.transform.Find("Mop3D").GetComponent<Collider>());
		// A hit only 0.3 s after the contact, while the boss is still rising, makes it explode at
		// once. Its y then stays the same for the next 3.5 s.
		Engine.Run(0.3f);
		arena.boss.SendMessage("OnParticleCollision", level.mop);
		Assert.Equal(BossStatus.isExploiting, arena.boss.GetComponent<BossScript>().GetStatus());
		float y = arena.boss.transform.position.y;
		Engine.Run(3.5f);
		Assert.Equal(y, arena.boss.transform.position.y);
		Assert.True(arena.safePlatforms.activeSelf);
		Engine.Run(12f);
		Assert.Equal(BossStatus.isDestroyed, arena.boss.GetComponent<BossScript>().GetStatus());
		Assert.Equal(MopStatus.isSaluting, level.mopScript.GetMopStatus());
	}

	[Fact]
	public void TheArenasTrackPutsASegmentThatFellBelowBackOnTopWithACompatibleForm()
	{
		// Two segments sit 38 units apart, at local y 0 and 38. In each, Form1 and Form2 both list
		// form 2 as compatible.
		GameObject[] segments = new GameObject[2];
		LevelHost level = new LevelHost(5, 10, () =>
		{
			BossArena arena = new BossArena();
			for (int i = 0; i < 2; i++)
			{
				segments[i] = MainSceneHost.Child(i == 0 ? "Level" : "Level (1)", arena.levels);
				segments[i].transform.localPosition = new Vector3(0, 38 * i, 0);
				for (int f = 1; f <= 2; f++) MainSceneHost.Child("Form" + f, segments[i]).AddComponent<FormPropertiesScript>().compatibleForms = new[] { 2 };
				segments[i].AddComponent<LevelScriptBoss>();
			}
		});
		Engine.Run(1.1f);
		// The upper segment is dropped to a world y of -38.5, below the arena. The next frame puts
		// it back at local y 38, with Form2 the only active form.
		segments[1].transform.position = new Vector3(240, -38.5f, 0);
		Engine.Frame();
		Assert.Equal(38f, segments[1].transform.localPosition.y);
		Assert.True(segments[1].transform.Find("Form2").gameObject.activeSelf);
		Assert.False(segments[1].transform.Find("Form1").gameObject.activeSelf);
		// A restart leaves the segment at y 38 but makes Form1 active again.
		LevelHost.Status(MissionStatus.isRestarted);
		Assert.Equal(38f, segments[1].transform.localPosition.y);
		Assert.True(segments[1].transform.Find("Form1").gameObject.activeSelf);
	}
}

/*
 * Builds enemies and hazards by hand inside a level and checks how they act on the Mop. Each test
 * creates the child objects a script reads, adds the script after them, and runs 1.1 s for the
 * level to start. It then moves the Mop and sends contacts with Engine.Contact to cause hits,
 * kills and detector reactions. Mop lives are read from the health bar, where the first hit takes
 * 3 to 2, and FullEnergy refills them so that later hits count from a known value. Each test ends
 * by finishing the mission and comparing the three objective statuses.
 */
using UnityEngine;
using Xunit;

public class EnemiesTests : GameTest
{
	/// <summary>
	/// With no parent, a root object is made; otherwise MainSceneHost.Child attaches it under the
	/// parent.
	/// </summary>
	static GameObject Node(string name, GameObject parent, params System.Type[] components)
	{
		return parent == null ? new GameObject(name, components) : MainSceneHost.Child(name, parent, components);
	}

	static T Trigger<T>(GameObject go) where T : Collider2D
	{
		// An existing collider of that type is reused, so a second call only sets isTrigger again.
		T collider = go.GetComponent<T>() ?? go.AddComponent<T>();
		collider.isTrigger = true;
		return collider;
	}

	/// <summary>An enemy with the children its Start looks up, at a place in the level.</summary>
	static GameObject Enemy<T>(string name, Vector3 position, EnemyType type, GameObject parent = null) where T : MonoBehaviour
	{
		// AnimatedSprite, ParticleSystem and AnimatedSpriteAttack are the children the tests later
		// read for the current clip, the kill particles and the attack sprite.
		GameObject enemy = Node(name, parent);
		enemy.transform.position = position;
		Trigger<CircleCollider2D>(enemy);
		Node("AnimatedSprite", enemy, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(MeshRenderer));
		Node("ParticleSystem", enemy, typeof(ParticleSystem));
		Node("AnimatedSpriteAttack", enemy, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(MeshRenderer));
		return enemy;
	}

	static void Touch(GameObject a, GameObject b) { Engine.Contact(a.GetComponent<Collider2D>(), b.GetComponent<Collider2D>()); }
	static string Clip(GameObject enemy) { return enemy.transform.Find("AnimatedSprite").GetComponent<tk2dSpriteAnimator>().CurrentClip.name; }

	/// <summary>
	/// The status is set to finished first, and GetObjectiveStatus is then compared in objective
	/// order.
	/// </summary>
	static void Finish(LevelHost level, params ObjectiveStatus[] expected)
	{
		LevelHost.Status(MissionStatus.isFinished);
		Assert.Equal(expected, level.manager.GetObjectiveStatus());
	}

	[Fact]
	public void AWalkerHurtsTheMopFromTheSideDiesUnderItAndToTheShieldAndComesBackOnRestart()
	{
		GameObject drante = null, socker = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			drante = Enemy<EnemyScript>("Drante", new Vector3(5, 0.5f, 0), EnemyType.Drante);
			drante.AddComponent<EnemyScript>().enemyType = EnemyType.Drante;
			socker = Enemy<EnemyScript>("Socker", new Vector3(9, 0.5f, 0), EnemyType.Socker);
			socker.AddComponent<EnemyScript>().enemyType = EnemyType.Socker;
		}, (ObjectiveType.Eliminate, ObjectType.Enemy, 2), (ObjectiveType.Avoid, ObjectType.Enemy, 1), (ObjectiveType.Maintain, ObjectType.Health, 1));
		Engine.Run(1.1f);
		// At x 4.2 and the same height as the Drante at 5, the contact comes from the side, so the
		// Mop loses a life, 3 to 2.
		level.mop.transform.position = new Vector3(4.2f, 0.5f, 0);
		Touch(level.mop, drante);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Assert.Equal("Attack", Clip(drante));
		Assert.True(drante.transform.Find("AnimatedSpriteAttack").GetComponent<Renderer>().enabled);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxDranteEnemyAttack));
		// A second touch during the same attack costs no further life.
		Touch(level.mop, drante);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Engine.Run(1.3f);
		Assert.Equal("Idle", Clip(drante));
		Assert.False(drante.transform.Find("AnimatedSpriteAttack").GetComponent<Renderer>().enabled);

		// From above: the Mop bounces off and the walker dies.
		level.mop.transform.position = new Vector3(5, 1.3f, 0);
		// 0.8 above the Drante's centre counts as from above: the Mop bounces into a jump, and the
		// Drante dies with its collider off.
		Touch(level.mop, drante);
		Assert.Equal(MopStatus.isJumping, level.mopScript.GetMopStatus());
		Assert.Equal("Killed", Clip(drante));
		Assert.False(drante.GetComponent<Collider2D>().enabled);
		Assert.True(drante.transform.Find("ParticleSystem").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxKilled));

		// The object has only the name Shield and a collider, yet touching it kills the Socker.
		GameObject shield = new GameObject("Shield", typeof(CircleCollider2D));
		Touch(shield, socker);
		Assert.Equal("Killed", Clip(socker));
		Finish(level, ObjectiveStatus.Complete, ObjectiveStatus.Complete, ObjectiveStatus.Complete);

		// The restart revives both: the Drante's collider is back on, and the Socker's clip is
		// Idle again.
		LevelHost.Status(MissionStatus.isRestarted);
		Assert.True(drante.GetComponent<Collider2D>().enabled);
		Assert.Equal("Idle", Clip(socker));
	}

	[Fact]
	public void AShooterSeesTheMopComingShootsAndItsShotHurtsUntilADamagePieceSwitchesItOff()
	{
		GameObject shooter = null, shot = null, detector = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			shooter = Enemy<ShooterEnemyScript>("YellowSocker", new Vector3(10, 0.5f, 0), EnemyType.YellowSocker);
			shot = Node("AnimatedSpriteShoot", shooter, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(MeshRenderer));
			// The shot starts with its trigger off; it is switched on when fired.
			Trigger<CircleCollider2D>(shot).enabled = false;
			// The shot has its own ShooterEnemyScript, typed Shoot, separate from the shooter's
			// YellowSocker one.
			shot.AddComponent<ShooterEnemyScript>().enemyType = EnemyType.Shoot;
			detector = Node("Detector", shooter, typeof(EnemyDetectorScript));
			// A box 4 wide at local x -3 spans world x 5 to 9, since the shooter stands at 10; the
			// Mop at 6 is inside it.
			Trigger<BoxCollider2D>(detector).size = new Vector2(4, 1);
			detector.transform.localPosition = new Vector3(-3, 0, 0);
			shooter.AddComponent<ShooterEnemyScript>().enemyType = EnemyType.YellowSocker;
		}, (ObjectiveType.Avoid, ObjectType.Enemy, 1), (ObjectiveType.Maintain, ObjectType.Health, 1), (ObjectiveType.Maintain, ObjectType.Health, 1));
		Engine.Run(1.1f);
		level.mop.transform.position = new Vector3(6, 0.5f, 0);
		Touch(level.mop, detector);
		Assert.True(detector.GetComponent<EnemyDetectorScript>().GetMopNear());
		Assert.Equal("Attack", Clip(shooter));
		// Once the Mop is seen, the detector's collider is turned off.
		Assert.False(detector.GetComponent<Collider2D>().enabled);
		Engine.Run(1.3f);
		Assert.True(shot.GetComponent<Renderer>().enabled);
		Assert.True(shot.GetComponent<Collider2D>().enabled);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxSockerEnemyShot));
		// The fired shot is expected at local x -6, to the left of the shooter.
		Assert.Equal(-6f, shot.transform.localPosition.x);

		Touch(level.mop, shot);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		GameObject piece = new GameObject("Piece", typeof(BoxCollider2D)) { tag = "DamagePiece" };
		// A hit from a DamagePiece-tagged object switches the shot off for about three seconds:
		// still off at 2.9 s, back on by 3.1 s.
		Touch(piece, shot);
		Assert.False(shot.GetComponent<Collider2D>().enabled);
		Engine.Run(2.9f);
		Assert.False(shot.GetComponent<Collider2D>().enabled);
		Engine.Run(0.2f);
		Assert.True(shot.GetComponent<Collider2D>().enabled);
		Finish(level, ObjectiveStatus.Complete, ObjectiveStatus.Complete, ObjectiveStatus.Complete);
	}

	[Fact]
	public void SwimmersPatrolHurtTheMopAndDieToTheShield()
	{
		GameObject tentakles = null, fishaze = null, prickles = null, route = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			// Each swimmer sits at the origin of a parent spot object, so its local position is
			// measured from the spot.
			tentakles = Enemy<TentaklesEnemyScript>("Tentakles", Vector3.zero, EnemyType.Any, new GameObject("TentaklesSpot"));
			tentakles.transform.parent.position = new Vector3(20, 0, 0);
			tentakles.AddComponent<Rigidbody2D>();
			// DestroyImmediate removes the circle at once, so the box added next is the only
			// Collider2D that GetComponent finds.
			Object.DestroyImmediate(tentakles.GetComponent<CircleCollider2D>());
			Trigger<BoxCollider2D>(tentakles);
			tentakles.AddComponent<TentaklesEnemyScript>().enemyType = EnemyType.Drante;

			fishaze = Enemy<FishazeScript>("Fishaze", Vector3.zero, EnemyType.Any, new GameObject("FishazeSpot"));
			fishaze.transform.parent.position = new Vector3(40, 0, 0);
			GameObject pieces = Node("Pieces", fishaze);
			// Five pieces, Part0 to Part4, each with a Rigidbody2D, for the burst checked at the
			// end.
			for (int i = 0; i < 5; i++) Node("Part" + i, pieces, typeof(tk2dSprite), typeof(MeshRenderer), typeof(Rigidbody2D));
			fishaze.AddComponent<FishazeScript>().enemyType = EnemyType.Drante;

			route = new GameObject("PricklesRoute");
			route.transform.position = new Vector3(60, 0, 0);
			// Point1 is at (1, 0), Point2 at (0, 1) and the rest at (0, 0), so the first legs run
			// (0, 0) to (1, 0) to (0, 1).
			for (int i = 0; i < 8; i++)
				Node("Point" + i, route, typeof(MeshRenderer)).transform.localPosition = new Vector3(i == 1 ? 1 : 0, i == 2 ? 1 : 0, 0);
			prickles = Enemy<PricklesScript>("Prickles", Vector3.zero, EnemyType.Any, route);
			prickles.AddComponent<PricklesScript>().enemyType = EnemyType.Drante;
		}, (ObjectiveType.Eliminate, ObjectType.Enemy, 2), (ObjectiveType.Avoid, ObjectType.Enemy, 2), (ObjectiveType.Maintain, ObjectType.Health, 1));
		Engine.Run(1.1f);

		// Prickles goes from point to point of its parent's route: (1, 0), then (0, 1).
		Vector3 p = prickles.transform.localPosition;
		Assert.True(p.x > 0 && p.x < 1 && p.y == 0);
		Engine.Run(0.4f);
		p = prickles.transform.localPosition;
		// On the leg from (1, 0) to (0, 1), x + y stays 1, checked within 0.01.
		Assert.True(p.y > 0 && System.Math.Abs(p.x + p.y - 1) < 0.01f);

		// Tentakles swims up in bursts, once per swimming clip.
		Rigidbody2D body = tentakles.GetComponent<Rigidbody2D>();
		Assert.False(body.isKinematic);
		Engine.Run(0.3f);
		// The upward velocity reads 6 after 0.3 s and 12 one second later.
		Assert.Equal(6f, body.velocity.y);
		Engine.Run(1f);
		Assert.Equal(12f, body.velocity.y);

		// Fishaze turns at local x -3 and comes back.
		Assert.Equal(-1f, fishaze.transform.localScale.x);
		Engine.Run(1f);
		Assert.InRange(fishaze.transform.localPosition.x, -1.5f, -0.5f);

		Touch(level.mop, prickles);
		Assert.Equal("Attack", Clip(prickles));
		// Prickles costs one life (3 to 2), and Fishaze, 1.3 s later, one more (2 to 1).
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Engine.Run(1.3f);
		Touch(level.mop, fishaze);
		Assert.Equal(1, level.healthBar.GetMopLifes());
		Engine.Run(1.3f);

		// A running Mop kills Tentakles; the shield bursts Fishaze into its pieces.
		level.mopScript.SendMessage("Idle");
		// One frame with Space held, on the Windows player platform, puts the Mop into running;
		// the key is cleared without a second frame.
		Engine.keys.Add(KeyCode.Space);
		Engine.platform = RuntimePlatform.WindowsPlayer;
		Engine.Frame();
		Engine.keys.Clear();
		Assert.Equal(MopStatus.isRunning, level.mopScript.GetMopStatus());
		Touch(level.mop, tentakles);
		Assert.Equal("Killed", Clip(tentakles));
		// The running Mop's kill costs no life.
		Assert.Equal(1, level.healthBar.GetMopLifes());
		Touch(new GameObject("Shield", typeof(CircleCollider2D)), fishaze);
		Assert.False(fishaze.transform.Find("AnimatedSprite").GetComponent<Renderer>().enabled);
		Assert.True(fishaze.transform.Find("Pieces/Part3").GetComponent<Renderer>().enabled);
		// The burst hides the body sprite and shows the pieces, with Part3 falling at a gravity
		// scale of 0.25.
		Assert.Equal(0.25f, fishaze.transform.Find("Pieces/Part3").GetComponent<Rigidbody2D>().gravityScale);
		Finish(level, ObjectiveStatus.Complete, ObjectiveStatus.Complete, ObjectiveStatus.Complete);
	}

	[Fact]
	public void FixedHazardsHurtTheMopUnlessItsPowerUpProtectsIt()
	{
		GameObject spitter = null, smasher = null, bubaTuba = null, deepWater = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			GameObject spout = new GameObject("Spout", typeof(AudioSource));
			spout.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/SFX/" + GameAudio.SfxSoapBomb);
			spout.transform.position = new Vector3(20, 0, 0);
			spitter = Node("Spit", spout, typeof(tk2dSprite), typeof(MeshRenderer));
			Trigger<CircleCollider2D>(spitter);
			Node("IdleParticleSystem", spitter, typeof(ParticleSystem));
			Node("MoveParticleSystem", spitter, typeof(ParticleSystem));
			// The spit is a child of the spout at x 20, so its localPosition is measured from the
			// spout, which holds the sound played at each launch.
			spitter.AddComponent<SpitterScript>().distance = 3;
			spitter.GetComponent<SpitterScript>().enemyType = EnemyType.Drante;

			smasher = Enemy<SmasherScript>("Smasher", new Vector3(40, 0, 0), EnemyType.Any);
			smasher.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/SFX/" + GameAudio.SfxBarrelEnemyJump);
			Trigger<BoxCollider2D>(Node("Detector", smasher, typeof(EnemyDetectorScript)));
			smasher.AddComponent<SmasherScript>().enemyType = EnemyType.Drante;

			bubaTuba = Enemy<BubaTubaScript>("BubaTuba", new Vector3(60, 0, 0), EnemyType.Any);
			bubaTuba.AddComponent<AudioSource>();
			Trigger<BoxCollider2D>(Node("Detector", bubaTuba, typeof(EnemyDetectorScript)));
			bubaTuba.AddComponent<BubaTubaScript>().enemyType = EnemyType.Drante;

			deepWater = new GameObject("DeepWater", typeof(BoxCollider2D));
			deepWater.AddComponent<DeepWaterScript>().enemyType = EnemyType.Drante;
			deepWater.GetComponent<Collider2D>().isTrigger = true;
			deepWater.transform.position = new Vector3(80, 0, 0);
		}, (ObjectiveType.Avoid, ObjectType.Enemy, 6), (ObjectiveType.Maintain, ObjectType.Health, 1), (ObjectiveType.Maintain, ObjectType.Health, 1));
		Engine.Run(1.1f);
		// FullEnergy and one frame first, so that the lives start full at 3.
		level.mopScript.SendMessage("FullEnergy");
		Engine.Frame();

		// The spit flies left from its spout and fades out past its distance, then comes again.
		while (spitter.GetComponent<Renderer>().enabled) Engine.Frame();
		// One frame after the spit is hidden, it has relaunched at local x -0.5 with the spout's
		// sound playing.
		Engine.Frame();
		Assert.Equal(-0.5f, spitter.transform.localPosition.x);
		Assert.True(spitter.transform.parent.GetComponent<AudioSource>().isPlaying);
		Engine.Run(0.2f);
		Assert.InRange(spitter.transform.localPosition.x, -1.6f, -1.4f);
		// Shield blocks the spit, so lives stay at 3; with no power-up the same touch costs one.
		level.mopScript.SendMessage("SetPowerUpActive", PowerUpActive.Shield);
		Touch(level.mop, spitter);
		Assert.Equal(3, level.healthBar.GetMopLifes());
		level.mopScript.SendMessage("SetPowerUpActive", PowerUpActive.None);
		Touch(level.mop, spitter);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		level.mopScript.SendMessage("FullEnergy");
		// Lives are refilled and 1.5 s run before the next hazard.
		Engine.Run(1.5f);

		// The smasher and the tub attack while the Mop is near.
		Touch(level.mop, smasher.transform.Find("Detector").gameObject);
		// 0.35 s after the detector contact the smasher shows frame smasher_attack0005, and 0.5 s
		// later it is at x -4 with its jump sound playing.
		Engine.Run(0.35f);
		Assert.Equal("smasher_attack0005", smasher.transform.Find("AnimatedSprite").GetComponent<tk2dSprite>().CurrentSprite.name);
		Engine.Run(0.5f);
		Assert.Equal(-4f, smasher.transform.localPosition.x);
		Assert.True(smasher.GetComponent<AudioSource>().isPlaying);
		// Magnet, like Shield, blocks the hit.
		level.mopScript.SendMessage("SetPowerUpActive", PowerUpActive.Magnet);
		Touch(level.mop, smasher);
		Assert.Equal(3, level.healthBar.GetMopLifes());
		level.mopScript.SendMessage("SetPowerUpActive", PowerUpActive.None);
		Touch(level.mop, smasher);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Engine.Run(1.3f);

		// The tub attacks with particles once its detector sees the Mop, costs a life on contact
		// (2 to 1), and is back to Idle within 0.7 s.
		Touch(level.mop, bubaTuba.transform.Find("Detector").gameObject);
		Assert.Equal("Attack", Clip(bubaTuba));
		Assert.True(bubaTuba.transform.Find("ParticleSystem").GetComponent<ParticleSystem>().isPlaying);
		Touch(level.mop, bubaTuba);
		Assert.Equal(1, level.healthBar.GetMopLifes());
		Engine.Run(0.7f);
		Assert.Equal("Idle", Clip(bubaTuba));
		level.mopScript.SendMessage("FullEnergy");
		Engine.Run(1f);

		// Deep water hurts on entry, not again on the first stay, not under a power-up, and then
		// every 200 stays.
		Collider2D mop = level.mop.GetComponent<Collider2D>(), water = deepWater.GetComponent<Collider2D>();
		Engine.Contact(mop, water);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Engine.Contact(mop, water, ContactPhase.Stay);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Engine.Contact(mop, water, ContactPhase.Exit);
		// An Energy power-up blocks both the entry and the stay.
		level.mopScript.SendMessage("SetPowerUpActive", PowerUpActive.Energy);
		Engine.Contact(mop, water);
		Engine.Contact(mop, water, ContactPhase.Stay);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		level.mopScript.SendMessage("SetPowerUpActive", PowerUpActive.None);
		// The first stay after the power-up ends hurts, 2 to 1.
		Engine.Contact(mop, water, ContactPhase.Stay);
		Assert.Equal(1, level.healthBar.GetMopLifes());
		level.mopScript.SendMessage("FullEnergy");
		// After the refill to 3, 199 stays pass without harm, and the 200th takes a life.
		for (int i = 0; i < 199; i++) Engine.Contact(mop, water, ContactPhase.Stay);
		Assert.Equal(3, level.healthBar.GetMopLifes());
		Engine.Contact(mop, water, ContactPhase.Stay);
		Assert.Equal(2, level.healthBar.GetMopLifes());
		Finish(level, ObjectiveStatus.Complete, ObjectiveStatus.Complete, ObjectiveStatus.Complete);
	}
}

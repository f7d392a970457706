/*
 * Tests level parts inside LevelHost scenes, each placed through the level's extra-setup callback:
 * trash, power-ups, random spawn groups, recycle bases, lines, the wired taxi, bouncing and
 * breaking pieces, direction pads, soap bombs, the scrolling area and the fog. The static helpers
 * build the smallest hierarchy of named children and components each script is given, with trigger
 * colliders. Touch feeds collider contacts straight to Engine.Contact instead of moving bodies
 * into each other. Most tests first let 1.1 s pass, then drive the parts with contacts, timed
 * runs, key presses, messages and LevelHost.Status. They check positions, sprites, colliders,
 * sounds and mission state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPartsTests : GameTest
{
	static GameObject Node(string name, GameObject parent, params System.Type[] components)
	{
		// With no parent the object is a scene root, so its local and world positions coincide;
		// otherwise MainSceneHost.Child creates it under the parent.
		return parent == null ? new GameObject(name, components) : MainSceneHost.Child(name, parent, components);
	}

	static GameObject Trigger(string name, GameObject parent, Vector3 position, params System.Type[] components)
	{
		GameObject go = Node(name, parent, components);
		(go.GetComponent<Collider2D>() ?? go.AddComponent<BoxCollider2D>()).isTrigger = true;
		// The position is in world space and is set after parenting, so a child trigger lands
		// exactly there whatever its parent's position.
		go.transform.position = position;
		return go;
	}

	static void Touch(GameObject a, GameObject b, ContactPhase phase = ContactPhase.Enter)
	{
		// Both objects must carry a Collider2D, and a's collider is passed first. The default
		// phase is Enter; callers pass Exit to end a contact.
		Engine.Contact(a.GetComponent<Collider2D>(), b.GetComponent<Collider2D>(), phase);
	}

	static GameObject Trash(string name, Vector3 position, TrashType type, TrashClass trashClass)
	{
		GameObject trash = Trigger(name, null, position);
		Node("Sprite", trash);
		Node("ParticleSystem", trash, typeof(ParticleSystem));
		Node("JunkParticle", trash, typeof(ParticleSystem));
		// The script is added after its Sprite, ParticleSystem and JunkParticle children exist,
		// and its type and class are set on it afterwards.
		TrashItemScript script = trash.AddComponent<TrashItemScript>();
		script.trashType = type;
		script.trashClass = trashClass;
		return trash;
	}

	[Fact]
	public void TrashIsCollectedOnceAMagnetPullsItAndARestartPutsItBack()
	{
		GameObject bottle = null, can = null, peel = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			bottle = Trash("Bottle", new Vector3(5, 0, 0), TrashType.Bottle, TrashClass.Glass);
			can = Trash("Can", new Vector3(10, 0, 0), TrashType.Can, TrashClass.Metal);
			peel = Trash("Peel", new Vector3(9, 0, 0), TrashType.Peel, TrashClass.Organic);
		});
		// Level 1-2 keeps the standard objectives, so the first objective is collecting two trash
		// items.
		Engine.Run(1.1f);
		Touch(level.mop, bottle);
		Assert.False(bottle.transform.Find("Sprite").gameObject.activeSelf);
		Assert.True(bottle.transform.Find("ParticleSystem").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxTrashGlass));
		Assert.Equal("1/2", level.notification.transform.Find("Score").GetComponent<tk2dTextMesh>().text);
		Touch(level.mop, bottle);
		// A second touch of the same bottle does not count, so the collect objective stays
		// Pending.
		Assert.Equal(ObjectiveStatus.Pending, level.manager.GetObjectiveStatus()[0]);

		GameObject magnet = Trigger("Magnet", null, new Vector3(8, 2, 0));
		// The magnet is a plain trigger at (8, 2, 0). After 0.2 s the can it touched sits exactly
		// at the magnet's position.
		Touch(magnet, can);
		Touch(magnet, peel);
		Engine.Run(0.2f);
		Assert.Equal(new Vector3(8, 2, 0), can.transform.position);
		Touch(level.mop, can);
		// The can, pulled first and then touched by the Mop, is the second item; it completes the
		// objective and plays the metal sound.
		Assert.Equal(ObjectiveStatus.Complete, level.manager.GetObjectiveStatus()[0]);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxTrashMetal));

		LevelHost.Status(MissionStatus.isRestarted);
		// One frame of restart re-enables the bottle's collider and the can's sprite. The can's
		// local position is then zero, not its built (10, 0, 0).
		Assert.True(bottle.GetComponent<Collider2D>().enabled);
		Assert.True(can.transform.Find("Sprite").gameObject.activeSelf);
		Assert.Equal(Vector3.zero, can.transform.localPosition);
		// One the magnet pulled and the Mop never took goes back too, and follows it no more.
		LevelHost.Status(MissionStatus.isPlaying);
		Assert.Equal(Vector3.zero, peel.transform.localPosition);
	}

	static GameObject PowerUp<T>(string name, Vector3 position, GameObject parent = null) where T : MonoBehaviour
	{
		// The CircleCollider2D passed here is the one Trigger turns into the trigger, and the
		// magnet test reads its radius.
		GameObject powerUp = Trigger(name, parent, position, typeof(CircleCollider2D), typeof(MeshRenderer), typeof(tk2dSprite));
		Node("Halo", powerUp, typeof(tk2dSprite), typeof(MeshRenderer));
		foreach (string particles in new[] { "ParticleSystem", "FlashParticleSystem", "ActiveParticleSystem" })
			Node(particles, powerUp, typeof(ParticleSystem), typeof(MeshRenderer));
		powerUp.AddComponent<T>();
		return powerUp;
	}

	[Fact]
	public void PowerUpsRefillOrFollowTheMopForTheirTimeAndComeBackAfterARespawn()
	{
		GameObject energy = null, fullEnergy = null, magnet = null, shield = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			energy = PowerUp<PowerUpEnergyScript>("Energy", new Vector3(5, 0, 0));
			fullEnergy = PowerUp<PowerUpEnergyScript>("Energy2", new Vector3(7, 0, 0));
			magnet = PowerUp<PowerUpMagnetScript>("MagnetPowerUp", new Vector3(10, 0, 0));
			magnet.GetComponent<PowerUpMagnetScript>().duration = 2;
			shield = PowerUp<PowerUpShieldScript>("ShieldPowerUp", new Vector3(15, 0, 0));
			shield.GetComponent<PowerUpShieldScript>().duration = 2;
		}, (ObjectiveType.Collect, ObjectType.PowerUp, 1), (ObjectiveType.Maintain, ObjectType.Health, 1), (ObjectiveType.Maintain, ObjectType.Health, 1));
		Engine.Run(1.1f);
		// Losing one battery first lets the energy refill the bar back to 3. Social.progress stays
		// empty because the achievement is not earned this way.
		level.healthBar.SendMessage("DecreaseLife");
		Touch(level.mop, energy);
		Assert.Equal(3, level.healthBar.GetMopLifes());
		Assert.Equal(PowerUpActive.Energy, level.mopScript.GetPowerUpActive());
		Assert.False(energy.GetComponent<Renderer>().enabled);
		Assert.Equal(ObjectiveStatus.Complete, level.manager.GetObjectiveStatus()[0]);
		Assert.Empty(Social.progress);
		// 1.5 s is enough for the energy's active state to end before the next power-up is
		// touched.
		Engine.Run(1.5f);
		Assert.Equal(PowerUpActive.None, level.mopScript.GetPowerUpActive());
		// Taken with all three batteries, energy earns its achievement.
		Touch(level.mop, fullEnergy);
		Assert.Equal(100.0, Social.progress["ACHIEVEMENT_ID_YOU_HAVE_AN_ADDICTION"]);
		Engine.Run(1.5f);

		Touch(level.mop, magnet);
		Assert.Equal(PowerUpActive.Magnet, level.mopScript.GetPowerUpActive());
		// While active, the magnet power-up follows the Mop: after moving the Mop to (3, 4, 0),
		// one frame brings the power-up there, with its trigger radius widened to 10.
		level.mop.transform.position = new Vector3(3, 4, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(3, 4, 0), magnet.transform.position);
		Assert.Equal(10f, magnet.GetComponent<CircleCollider2D>().radius);
		// Its 2 s duration ends the power-up, and its collider is then off.
		Engine.Run(2f);
		Assert.Equal(PowerUpActive.None, level.mopScript.GetPowerUpActive());
		Assert.False(magnet.GetComponent<Collider2D>().enabled);

		Touch(level.mop, shield);
		Assert.Equal(PowerUpActive.Shield, level.mopScript.GetPowerUpActive());
		// The shield shows the PowerUp_Shield2 sprite while active and hides its renderer once its
		// 2 s run out.
		Assert.Equal("PowerUp_Shield2", shield.GetComponent<tk2dSprite>().CurrentSprite.name);
		Engine.Run(2.1f);
		Assert.Equal(PowerUpActive.None, level.mopScript.GetPowerUpActive());
		Assert.False(shield.GetComponent<Renderer>().enabled);

		// A new Mop brings them all back.
		level.mopScript.SendMessage("SetRestart");
		Engine.Frame();
		Assert.True(energy.GetComponent<Collider2D>().enabled);
		Assert.True(magnet.GetComponent<Collider2D>().enabled);
		Assert.Equal(0.94f, magnet.GetComponent<CircleCollider2D>().radius);
		Assert.True(shield.GetComponent<Renderer>().enabled);
		Assert.Equal("PowerUp_Shield", shield.GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Fact]
	public void RandomSpotsEnableExactlyOneChildPerSegmentAndPickAgainWhenItScrollsBackUp()
	{
		GameObject energies = null, bombs = null, levelBombs = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			GameObject segment = new GameObject("Level");
			GameObject holder = Node("Holder", segment);
			energies = Node("RandomEnergy", holder);
			// Three energies, three bomb slots and three level bombs; each group's Random script
			// is added only after its children exist.
			for (int i = 0; i < 3; i++) PowerUp<PowerUpEnergyScript>("Energy" + i, new Vector3(i, 0, 0), energies);
			energies.AddComponent<RandomPowerUpEnergyScript>();

			bombs = Node("RandomBombs", holder);
			for (int i = 0; i < 3; i++)
				Trigger("Bomb", Node("Slot" + i, bombs), Vector3.zero, typeof(tk2dSprite)).AddComponent<SoapBombScript2>().SoapTubes = new GameObject[0];
			bombs.AddComponent<RandomSoapBombScript>();

			levelBombs = Node("RandomLevelBombs", holder);
			for (int i = 0; i < 3; i++)
			{
				GameObject bomb = Trigger("LevelBomb" + i, levelBombs, Vector3.zero, typeof(tk2dSprite), typeof(MeshRenderer));
				GameObject tube = Node("Tube", bomb, typeof(MeshRenderer));
				Node("Drops", tube, typeof(ParticleSystem));
				bomb.AddComponent<SoapBombScript2Level>().SoapTubes = new[] { tube };
			}
			levelBombs.AddComponent<RandomSoapBombScriptLevel>();
		});
		Engine.Frame();
		// The counters read the current state on each call, so the same lambdas serve again after
		// the holder moves.
		System.Func<int> liveEnergies = () => energies.GetComponentsInChildren<Collider2D>().Count(c => c.enabled);
		System.Func<int> liveBombs = () => Enumerable.Range(0, 3).Count(i => bombs.transform.Find("Slot" + i).gameObject.activeSelf);
		System.Func<int> liveLevelBombs = () => levelBombs.GetComponentsInChildren<Collider2D>().Count(c => c.enabled);
		Assert.Equal(1, liveEnergies());
		Assert.Equal(1, liveBombs());
		Assert.Equal(1, liveLevelBombs());

		Engine.Run(1.1f);
		GameObject holderObject = energies.transform.parent.gameObject;
		// Moving the holder to y -37.5 and running one frame must still leave exactly one live
		// member in each group.
		holderObject.transform.position = new Vector3(0, -37.5f, 0);
		Engine.Frame();
		Assert.Equal(1, liveEnergies());
		Assert.Equal(1, liveBombs());
		Assert.Equal(1, liveLevelBombs());
	}

	[Fact]
	public void ReachingTheBaseFinishesTheMissionLightsItAndLoopsItsSoundUntilTheMissionMovesOn()
	{
		GameObject recycleBase = null, broken = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			// The base gets Platform/GreenLight, a Saluting trigger and Ship/ShipParticleSystem,
			// the paths the assertions read. The broken base only has a Doubting trigger under its
			// Ship.
			recycleBase = Trigger("RecycleBase", null, new Vector3(30, 0, 0), typeof(RecycleBaseScript));
			GameObject platform = Node("Platform", recycleBase);
			Node("GreenLight", platform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			Trigger("Saluting", platform, new Vector3(30, 0, 0));
			Node("ShipParticleSystem", Node("Ship", recycleBase), typeof(ParticleSystem));
			broken = Trigger("BrokenBase", null, new Vector3(60, 0, 0), typeof(BrokenRecycleScript));
			Trigger("Doubting", Node("Ship", broken), new Vector3(60, 0, 0));
		});
		Engine.Run(1.1f);
		Touch(level.mop, recycleBase);
		// Reaching the base sets the static mission status to finished at once, lights the green
		// light and starts the ship particles.
		Assert.Equal(MissionStatus.isFinished, MissionManagerScript.missionStatus);
		Assert.True(recycleBase.transform.Find("Platform/GreenLight").GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.True(recycleBase.transform.Find("Ship/ShipParticleSystem").GetComponent<ParticleSystem>().isPlaying);
		// After 2 s the base's sound is playing; one frame at isLoading stops it.
		Engine.Run(2f);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxRecycleBase));
		LevelHost.Status(MissionStatus.isLoading);
		Assert.False(GameAudio.SFXIsPlaying(GameAudio.SfxRecycleBase));

		// Back to playing before the broken base is touched, so its touch can be seen to finish
		// the mission again.
		LevelHost.Status(MissionStatus.isPlaying);
		Touch(level.mop, broken);
		Assert.Equal(MissionStatus.isFinished, MissionManagerScript.missionStatus);
	}

	static GameObject Line<T>(string postName, Vector3 position, string left, string right) where T : MonoBehaviour
	{
		// The post is a scene root at the given position, with the two connectors 3 units to its
		// left and right and 2 up. The returned Line child is a trigger edge collider carrying T,
		// with the post as its parent.
		GameObject post = new GameObject(postName);
		post.transform.position = position;
		Node(left, post).transform.localPosition = new Vector3(-3, 2, 0);
		Node(right, post).transform.localPosition = new Vector3(3, 2, 0);
		GameObject line = Node("Line", post, typeof(LineRenderer), typeof(EdgeCollider2D), typeof(T));
		line.GetComponent<EdgeCollider2D>().isTrigger = true;
		return line;
	}

	[Fact]
	public void EveryLineCarriesTheHangingMopTowardTheEndItFacesAndLetsItGo()
	{
		// Set before the level is built, as in every test here that presses Space.
		Engine.platform = RuntimePlatform.WindowsPlayer;
		GameObject zipLine2 = null, rope = null;
		LevelHost level = new LevelHost(5, 2, () =>
		{
			zipLine2 = Line<ZipLine2>("ZipLine2Post", new Vector3(20, 0, 0), "ConnectorL", "ConnectorR");
			rope = Line<SlideRope>("RopePost", new Vector3(40, 0, 0), "CLeft", "CRight");
		});
		Engine.Run(1.1f);
		Collider2D hanging = level.mop.transform.Find("HangingCollider").GetComponent<Collider2D>();
		foreach (GameObject line in new[] { zipLine2, rope })
		{
			// Example: ZipLine2's post is at (20, 0, 0), so the Mop starts at (19, 1.5) and after
			// 0.5 s must be at x 22 with y unchanged. The rope's post at 40 gives a move from 39
			// to 42.
			Vector3 start = line.transform.parent.position + new Vector3(-1, 1.5f, 0);
			level.mop.transform.position = start;
			Engine.Contact(hanging, line.GetComponent<Collider2D>());
			Assert.Equal(MopStatus.isHanging, level.mopScript.GetMopStatus());
			Engine.Run(0.5f);
			Assert.Equal(start.x + 3, level.mop.transform.position.x, 2);
			Assert.Equal(start.y, level.mop.transform.position.y, 2);

			Press(KeyCode.Space);
			// Space makes the Mop jump. Once the hanging collider has left, 0.2 s more must not
			// move it along x, so the line no longer carries it.
			Assert.Equal(MopStatus.isJumping, level.mopScript.GetMopStatus());
			Engine.Contact(hanging, line.GetComponent<Collider2D>(), ContactPhase.Exit);
			float x = level.mop.transform.position.x;
			Engine.Run(0.2f);
			Assert.Equal(x, level.mop.transform.position.x);
		}
	}

	[Fact]
	public void ALineSetToItsLeftEndCarriesTheMopThereAndNoLineItLeftPullsItAgain()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		GameObject zipLine = null, zipLine2 = null, rope = null;
		LevelHost level = new LevelHost(5, 2, () =>
		{
			zipLine = Line<ZipLine>("ZipLinePost", new Vector3(20, 0, 0), "ConnectorL", "ConnectorR");
			// Each of the three line types is set to its left end; ZipLine2 uses its own
			// ZipLineDirection2 enum.
			zipLine.GetComponent<ZipLine>().direction = ZipLineDirection.Left;
			zipLine2 = Line<ZipLine2>("ZipLine2Post", new Vector3(40, 0, 0), "ConnectorL", "ConnectorR");
			zipLine2.GetComponent<ZipLine2>().direction = ZipLineDirection2.Left;
			rope = Line<SlideRope>("RopePost", new Vector3(60, 0, 0), "CLeft", "CRight");
			rope.GetComponent<SlideRope>().direction = ZipLineDirection.Left;
		});
		Engine.Run(1.1f);
		Collider2D hanging = level.mop.transform.Find("HangingCollider").GetComponent<Collider2D>();
		foreach (GameObject line in new[] { zipLine, zipLine2, rope })
		{
			// The body passing through the line does not let go of it.
			Vector3 start = line.transform.parent.position + new Vector3(1, 1.5f, 0);
			level.mop.transform.position = start;
			Engine.Contact(hanging, line.GetComponent<Collider2D>());
			Engine.Contact(level.mop.GetComponent<Collider2D>(), line.GetComponent<Collider2D>());
			Engine.Contact(level.mop.GetComponent<Collider2D>(), line.GetComponent<Collider2D>(), ContactPhase.Exit);
			Engine.Run(0.5f);
			// Example: ZipLine's post at 20 gives a start at x 21, which must reach 18 after 0.5
			// s. The other two go from 41 to 38 and from 61 to 58.
			Assert.Equal(start.x - 3, level.mop.transform.position.x, 2);
			Assert.Equal(start.y, level.mop.transform.position.y, 2);

			// The hanging collider leaves the line before the Mop lets go of it.
			Engine.Contact(hanging, line.GetComponent<Collider2D>(), ContactPhase.Exit);
			Press(KeyCode.Space);
			Assert.Equal(MopStatus.isJumping, level.mopScript.GetMopStatus());
		}
	}

	[Fact]
	public void TheWiredTaxiCarriesTheHiddenMopToItsTopPostAndReturnsThreeSecondsLater()
	{
		GameObject taxi = null, post = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			// The taxi is a trigger at (50, 0, 0) with Empty and Full renderers. The top post is a
			// separate trigger at (50, 8, 0), touched by hand rather than reached by motion.
			taxi = Trigger("WiredTaxi", null, new Vector3(50, 0, 0), typeof(WiredTaxiScript));
			Node("Empty", taxi, typeof(MeshRenderer));
			Node("Full", taxi, typeof(MeshRenderer));
			post = Trigger("WireTopPost", null, new Vector3(50, 8, 0));
		});
		Engine.Run(1.1f);
		Touch(level.mop, taxi);
		// Boarding makes the Mop's body kinematic, hides its AnimatedSprite and plays the taxi
		// sound.
		Assert.True(level.mop.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(level.mop.transform.Find("AnimatedSprite").GetComponent<Renderer>().enabled);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxWiredTaxi));
		Engine.Run(0.5f);
		Assert.Equal(taxi.transform.position, level.mop.transform.position);
		// After 0.5 s the Mop rides at the taxi's position, with the taxi between y 4.5 and 5.5.
		Assert.InRange(taxi.transform.position.y, 4.5f, 5.5f);

		Touch(taxi, post);
		// The top post throws the Mop into a jump, makes its body non-kinematic again and disables
		// the taxi's collider.
		Assert.Equal(MopStatus.isJumping, level.mopScript.GetMopStatus());
		Assert.False(level.mop.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(taxi.GetComponent<Collider2D>().enabled);
		float y = taxi.transform.position.y;
		// For 2.9 s the taxi stays where it was. By 3.1 s it is collidable again at y 5 and
		// heading Down.
		Engine.Run(2.9f);
		Assert.Equal(y, taxi.transform.position.y);
		Engine.Run(0.2f);
		Assert.True(taxi.GetComponent<Collider2D>().enabled);
		Assert.Equal(5f, taxi.transform.position.y);
		Assert.Equal(Direction.Down, taxi.GetComponent<WiredTaxiScript>().direction);

		// A restart before the return trip puts the taxi back on its way up, and it stays so.
		Touch(level.mop, taxi);
		Engine.Run(0.5f);
		Touch(taxi, post);
		level.mopScript.SendMessage("SetRestart");
		Engine.Frame();
		// 3.1 s is past the delay after which the taxi came back above, yet after the restart it
		// stays at its start heading Up.
		Engine.Run(3.1f);
		Assert.Equal(new Vector3(50, 0, 0), taxi.transform.position);
		Assert.Equal(Direction.Up, taxi.GetComponent<WiredTaxiScript>().direction);
	}

	[Fact]
	public void TheLevelsPartsBounceBreakTurnScrollAndRecycleTheirSegments()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		GameObject tent = null, beam = null, switcher = null, bomb = null, area = null, rotor = null;
		GameObject[] segments = new GameObject[2];
		LevelHost level = new LevelHost(1, 2, () =>
		{
			// The tent and the beam are plain colliders rather than triggers, and the beam's
			// sprite is on its FragileWoodBeam child.
			tent = new GameObject("TentL", typeof(BoxCollider2D), typeof(tk2dSprite), typeof(TentScript));
			tent.transform.position = new Vector3(20, 0, 0);
			beam = new GameObject("Beam", typeof(BoxCollider2D), typeof(FragileWoodBeamScript));
			beam.transform.position = new Vector3(30, 0, 0);
			Node("FragileWoodBeam", beam, typeof(tk2dSprite));

			switcher = new GameObject("Switch");
			switcher.transform.position = new Vector3(40, 0, 0);
			ChangingDirectionSwitchScript pads = switcher.AddComponent<ChangingDirectionSwitchScript>();
			// The switch links its two direction pads: the left one at x 40 and the right one at x
			// 42.
			pads.direction1 = Trigger("ChangingDirectionLeft", switcher, new Vector3(40, 0, 0), typeof(MeshRenderer), typeof(ChangingDirectionScript));
			pads.direction2 = Trigger("ChangingDirectionRight", switcher, new Vector3(42, 0, 0), typeof(MeshRenderer), typeof(ChangingDirectionScript));

			GameObject tube = Node("Tube", null);
			Node("Drops", tube, typeof(ParticleSystem));
			bomb = Trigger("SoapBomb", null, new Vector3(50, 0, 0), typeof(tk2dSprite));
			// The soap bomb starts on the soapBomb_Off sprite, which the restart must bring back.
			bomb.AddComponent<SoapBombScript>().BlobTubes = new[] { tube };
			bomb.GetComponent<tk2dSprite>().SetSprite("soapBomb_Off");

			area = new GameObject("MovingArea", typeof(MovingAreaScript));
			for (int i = 0; i < 2; i++)
			{
				segments[i] = Node(i == 0 ? "Level" : "Level (1)", area);
				// Two segments 38 units apart, at local y 0 and 38, on forms 1 and 2. Every Form
				// child lists only form 3 as compatible.
				segments[i].transform.localPosition = new Vector3(0, 38 * i, 0);
				for (int f = 1; f <= 3; f++) Node("Form" + f, segments[i]).AddComponent<FormPropertiesScript>().compatibleForms = new[] { 3 };
				segments[i].AddComponent<LevelScript>().currentForm = i + 1;
			}
			rotor = new GameObject("Rotor", typeof(rotateObject));
			rotor.GetComponent<rotateObject>().rotationSpeedZ = 90;
		});
		Engine.Run(1.1f);

		Touch(level.mop, tent);
		// The tent throws the Mop at (-9, 16) and shows its weighted sprite until the contact
		// ends.
		Assert.Equal(new Vector2(-9, 16), level.mop.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal("tent_Weight1", tent.GetComponent<tk2dSprite>().CurrentSprite.name);
		Touch(level.mop, tent, ContactPhase.Exit);
		Assert.Equal("tent1", tent.GetComponent<tk2dSprite>().CurrentSprite.name);

		Touch(level.mop, beam);
		// 0.3 s after the touch the beam has broken: its collider is off and the broken sprite
		// shows.
		Engine.Run(0.3f);
		Assert.False(beam.GetComponent<Collider2D>().enabled);
		Assert.Equal("broken_woodBeam1", beam.transform.Find("FragileWoodBeam").GetComponent<tk2dSprite>().CurrentSprite.name);

		Press(KeyCode.Space);
		GameObject left = switcher.transform.Find("ChangingDirectionLeft").gameObject, right = switcher.transform.Find("ChangingDirectionRight").gameObject;
		// After the Space press only the left pad is collidable. Each pad sets the Mop's facing
		// and passes the collider on to the other pad.
		Assert.False(right.GetComponent<Collider2D>().enabled);
		Touch(level.mop, left);
		Assert.False(level.mopScript.GetMopRight());
		Assert.False(left.GetComponent<Collider2D>().enabled);
		Assert.True(right.GetComponent<Collider2D>().enabled);
		Touch(level.mop, right);
		Assert.True(level.mopScript.GetMopRight());
		Assert.True(left.GetComponent<Collider2D>().enabled);

		Touch(level.mop, bomb);
		// Touching the bomb switches it to soapBomb_On and plays the bomb sound.
		Assert.Equal("soapBomb_On", bomb.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxBomb));

		// The area scrolls only once the boss lets it; a segment below -38 goes back on top.
		Assert.Equal(0f, area.transform.position.y);
		area.SendMessage("SetCanMove", true);
		Engine.Run(1f);
		// One second of scrolling moves the area to -0.5, that is 0.5 units a second.
		Assert.Equal(-0.5f, area.transform.position.y, 3);
		segments[0].transform.localPosition = new Vector3(0, -38.2f, 0);
		Engine.Frame();
		// The segment past -38 moves up to 76, two segment heights. It takes form 3, its only
		// compatible form, and Form1 is turned off.
		Assert.Equal(76f, segments[0].transform.localPosition.y);
		Assert.True(segments[0].transform.Find("Form3").gameObject.activeSelf);
		Assert.False(segments[0].transform.Find("Form1").gameObject.activeSelf);
		float angle = rotor.transform.eulerAngles.z;
		Engine.Run(1f);
		// At rotationSpeedZ 90 the rotor turns 90° in one second; the angle is compared to one
		// decimal.
		Assert.Equal(angle + 90, rotor.transform.eulerAngles.z, 1);

		// One frame of isRestarted puts back the area's position, the segment and its first form,
		// the beam's collider and the bomb's off sprite.
		LevelHost.Status(MissionStatus.isRestarted);
		Assert.Equal(0f, area.transform.position.y);
		Assert.Equal(0f, segments[0].transform.localPosition.y);
		Assert.True(segments[0].transform.Find("Form1").gameObject.activeSelf);
		Assert.True(beam.GetComponent<Collider2D>().enabled);
		Assert.Equal("soapBomb_Off", bomb.GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Fact]
	public void TheFogIsMutedWithTheEffectsAndPausesWithTheGame()
	{
		AudioSource fog = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			// The fog's AudioSource loops the bomb clip loaded from Audio/SFX.
			fog = new GameObject("Fog", typeof(AudioSource), typeof(FogScript)).GetComponent<AudioSource>();
			fog.clip = Resources.Load<AudioClip>("Audio/SFX/" + GameAudio.SfxBomb);
			fog.loop = true;
		});
		Engine.Run(1.1f);
		fog.Play();
		GameAudio.SFXMute(true);
		Engine.Frame();
		// One frame after the effects are muted, the fog is muted too.
		Assert.True(fog.mute);
		GameAudio.SFXMute(false);
		// After unmuting, one paused frame leaves the fog unmuted but stopped, and one frame back
		// in play starts it again.
		LevelHost.Status(MissionStatus.isPaused);
		Assert.False(fog.mute);
		Assert.False(fog.isPlaying);
		LevelHost.Status(MissionStatus.isPlaying);
		Assert.True(fog.isPlaying);
	}
}

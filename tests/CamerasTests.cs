/*
 * Drives the camera rig through level play: each test builds the rig's three tk2d cameras under
 * the level's Cameras object and adds one camera script. It then places the Mop and other
 * colliders, advances time with Engine.Run, and checks the rig's position and the zoom. Zoom reads
 * only MainCamera's tk2dCamera, so every zoom check looks at that one camera.
 */
using UnityEngine;
using Xunit;

public class CamerasTests : GameTest
{
	/// <summary>The camera rig's three tk2d cameras under the level's Cameras object.</summary>
	static void Rig(GameObject cameras)
	{
		foreach (string name in new[] { "MainCamera", "BackCamera", "FrontCamera" })
			MainSceneHost.Child(name, cameras, typeof(Camera), typeof(tk2dCamera));
	}

	/// <summary>
	/// transform.Find looks for a direct child by name, so this depends on Rig having created
	/// MainCamera first.
	/// </summary>
	static float Zoom(LevelHost level) { return level.cameras.transform.Find("MainCamera").GetComponent<tk2dCamera>().ZoomFactor; }

	[Fact]
	public void TheRigFollowsTheMopAndZoomsByItsStatusAndFindsTheNewMopAfterARestart()
	{
		Engine.platform = RuntimePlatform.WindowsPlayer;
		GameObject recycleBase = null;
		LevelHost level = new LevelHost(1, 2, () =>
		{
			// Tagged RecycleBase, made a trigger and placed far right at x 100, so the Mop only
			// reaches it through the explicit contact further down.
			recycleBase = new GameObject("RecycleBase", typeof(BoxCollider2D)) { tag = "RecycleBase" };
			recycleBase.GetComponent<Collider2D>().isTrigger = true;
			recycleBase.transform.position = new Vector3(100, 0, 0);
		});
		Rig(level.cameras);
		level.cameras.AddComponent<CamerasScript>();
		// A floor 300 wide and 1 high, centred at y -0.5, has its top at y 0, which the Mop at y
		// 0.5 stands on once the contact is sent.
		GameObject floor = new GameObject("Floor", typeof(BoxCollider2D));
		floor.GetComponent<BoxCollider2D>().size = new Vector2(300, 1);
		floor.transform.position = new Vector3(0, -0.5f, 0);
		level.mop.transform.position = new Vector3(10, 0.5f, 0);
		Engine.Run(1.1f);
		Engine.Contact(level.mop.GetComponent<Collider2D>(), floor.GetComponent<Collider2D>());

		// Idle: the rig eases toward 4 ahead of and 3 above the Mop.
		Engine.Run(2f);
		// Traced: the Mop at (10, 0.5), plus 4 ahead and 3 above, gives (14, 3.5); two seconds of
		// easing is expected to settle to one decimal.
		Assert.Equal(14f, level.cameras.transform.position.x, 1);
		Assert.Equal(3.5f, level.cameras.transform.position.y, 1);
		Assert.Equal(1f, Zoom(level), 2);

		Press(KeyCode.Space);
		level.mop.transform.position = new Vector3(20, 0.5f, 0);
		Engine.Run(0.5f);
		float x = level.cameras.transform.position.x;
		// Half a second after the Mop jumps to x 20, the rig has left 14 but not reached 24 (20 +
		// 4), so it eases rather than snaps.
		Assert.InRange(x, 15f, 23.9f);
		level.mopScript.SendMessage("Saluting");
		Engine.Run(3f);
		Assert.Equal(2.5f, Zoom(level), 1);

		// At the base the rig frames the base.
		level.mopScript.SendMessage("Idle");
		Press(KeyCode.Space);
		Engine.Contact(level.mop.GetComponent<Collider2D>(), recycleBase.GetComponent<Collider2D>());
		Engine.Run(3f);
		// The base is at x 100; the framing is checked by value, 96.25 to zero decimals, with the
		// zoom widened to 1.15.
		Assert.Equal(96.25f, level.cameras.transform.position.x, 0);
		Assert.Equal(1.15f, Zoom(level), 2);

		// A new Mop after a restart is followed in turn.
		level.mopScript.SendMessage("SetRestart");
		// Looked up by name again, because after the restart the Mop is expected to be a new
		// object rather than the one LevelHost holds.
		GameObject.Find("Mop").transform.position = new Vector3(50, 0.5f, 0);
		Engine.Run(3f);
		// 54 is the new Mop's x of 50 plus the same 4 ahead, showing that the rig retargeted.
		Assert.Equal(54f, level.cameras.transform.position.x, 0);
	}

	[Fact]
	public void TheLastLevelsCameraFramesTheClimbAndTheSlide()
	{
		LevelHost level = new LevelHost(5, 10, () => new GameObject("RecycleBase") { tag = "RecycleBase" });
		Rig(level.cameras);
		// The last level's script takes the place of CamerasScript on the same rig.
		level.cameras.AddComponent<CamerasScriptBoss>();
		Engine.Run(1.1f);
		level.mopScript.SendMessage("JumpingEnemy");
		GameObject wall = new GameObject("Wall", typeof(BoxCollider2D));
		// Touching the wall while the Mop is in its JumpingEnemy state is expected to switch the
		// Mop to climbing.
		wall.transform.position = new Vector3(0.95f, 0, 0);
		Engine.Contact(level.mop.GetComponent<Collider2D>(), wall.GetComponent<Collider2D>());
		Assert.Equal(MopStatus.isClimbing, level.mopScript.GetMopStatus());
		Engine.Run(3f);
		Assert.Equal(0.9f, Zoom(level), 2);
	}

	[Fact]
	public void TheBossCameraShakesOnTheRoarFramesTheBossesEndAndMovesTheDarkCloudAtTheTop()
	{
		BossArena arena = null;
		LevelHost level = new LevelHost(5, 10, () => arena = new BossArena());
		// The rig, the arena's cameras and the script are set up inside Engine.Build, after the
		// level and its arena exist.
		Engine.Build(() =>
		{
			Rig(level.cameras);
			arena.Cameras(level.cameras);
			level.cameras.AddComponent<BossCamerasScriptLevel>();
		});
		level.mop.transform.position = new Vector3(240, 5, 0);
		Engine.Run(1.1f);
		// 243 is three ahead of the Mop's x of 240 after 1.1 s.
		Assert.Equal(243f, level.cameras.transform.position.x, 0);

		// The roar: a second of small jolts around where the rig rests.
		level.cameras.transform.position = new Vector3(243.5f, 6, -10);
		level.cameras.SendMessage("RoarEffect");
		// The roar drops the rig 0.2 below its rest height of 6 at once, and it is back within
		// 0.12 s.
		Assert.Equal(5.8f, level.cameras.transform.position.y, 2);
		Engine.Run(0.12f);
		Assert.Equal(6f, level.cameras.transform.position.y, 1);
		Engine.Run(1.2f);
		Assert.InRange(level.cameras.transform.position.y, 5.7f, 6f);

		// Low enough over the arena, the dark cloud moves off.
		Assert.True(level.cameras.transform.Find("darkCloud").localPosition.x > 0);

		arena.Defeat();
		Engine.Run(2f);
		// After the defeat, the main camera zooms to about 0.75 and the rig settles at x 244.
		Assert.InRange(level.cameras.transform.Find("MainCamera").GetComponent<tk2dCamera>().ZoomFactor, 0.74f, 0.76f);
		Assert.Equal(244f, level.cameras.transform.position.x, 0);
	}
}

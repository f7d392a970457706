using UnityEngine;

/// <summary>The boss arena: the boss (BossScriptLevel, or BossScript) under BossManager with the
/// parts its Start looks up, and the scrolling Levels that it lets move.</summary>
public class BossArena
{
	public GameObject boss, levels, safePlatforms;

	public BossArena() : this(typeof(BossScriptLevel)) { }

	public BossArena(System.Type script)
	{
		GameObject manager = new GameObject("BossManager");
		boss = MainSceneHost.Child("Boss", manager, typeof(BoxCollider));
		boss.GetComponent<BoxCollider>().center = new Vector3(0, 15, 0);
		boss.GetComponent<BoxCollider>().size = new Vector3(5, 40, 5);
		GameObject head = MainSceneHost.Child("Head", boss, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		MainSceneHost.Child("ParticleSystemL", head, typeof(ParticleSystem));
		MainSceneHost.Child("ParticleSystemR", head, typeof(ParticleSystem));
		GameObject body = MainSceneHost.Child("Body", boss, typeof(tk2dSprite));
		for (int i = 1; i <= 5; i++) MainSceneHost.Child("Explotion" + i, body, typeof(MeshRenderer), typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		for (int i = 1; i <= 6; i++) MainSceneHost.Child("Leg" + i, boss, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		GameObject destroyed = MainSceneHost.Child("Destroyed", boss, typeof(tk2dSprite));
		MainSceneHost.Child("ExplotionSmoke", destroyed, typeof(EllipsoidParticleEmitter));
		GameObject health = MainSceneHost.Child("Health", boss);
		for (int i = 1; i <= 5; i++) MainSceneHost.Child("Life" + i, health, typeof(tk2dSprite));
		boss.AddComponent(script);

		levels = new GameObject("Levels");
		safePlatforms = new GameObject("SafePlatforms");
		levels.AddComponent<MovingAreaScriptLevel>();
	}

	/// <summary>The arena's part of the camera rig: the dark cloud and the scene switcher.</summary>
	public void Cameras(GameObject cameras)
	{
		MainSceneHost.Child("darkCloud", cameras, typeof(SpriteRenderer));
		ScenesManagerScriptLevel scenes = cameras.AddComponent<ScenesManagerScriptLevel>();
		scenes.scenes = new[] { new GameObject("Arena"), new GameObject("Story") };
	}

	/// <summary>Five particle hits from the Mop's jets while the mission plays.</summary>
	public void Defeat()
	{
		for (int i = 0; i < 5; i++)
		{
			boss.SendMessage("OnParticleCollision", GameObject.Find("Mop"));
			Engine.Run(1.7f);
		}
	}
}

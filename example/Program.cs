// The start: does the engine's part for the first scene, the splash screen. It builds the scene's
// objects, runs the frame loop and prints what the game did, until the game asks for the next
// scene.
using System;
using UnityEngine;

public static class SplashHost
{
	/// <summary>The splash scene's objects: the camera with the cloud and the logo animator, and
	/// the SplashScene script with its sound.</summary>
	public static void Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		new GameObject("cloud", typeof(Animation)).transform.parent = camera.transform;
		new GameObject("logoAnimator", typeof(tk2dSprite), typeof(tk2dSpriteAnimator)).transform.parent = camera.transform;
		new GameObject("SplashScene", typeof(AudioSource), typeof(SplashScene));
	}

	public static void Main()
	{
		Engine.RegisterScene("SplashScene", Build);
		Engine.LoadScene("SplashScene");
		Engine.Frame();
		Console.WriteLine("version: " + GlobalVariables.Version + ", levels unlocked: " + GlobalVariables.levelsUnlocked);
		Console.WriteLine("language: " + (SplashScene.language != null ? SplashScene.language.name : "none"));
		AudioSource music = GameAudio.Instance.music;
		Console.WriteLine("music: " + (music.isPlaying ? music.clip.name : "none"));
		while (Application.loadedLevelName == "SplashScene" && !Engine.quitRequested)
			Engine.Frame();
		Console.WriteLine("level asked for: " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s");
	}
}

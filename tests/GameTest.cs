using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, a fresh scene and fresh PlayerPrefs in a file
/// of its own, and plays the host: it builds the objects, runs frames, sends input.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
		Engine.Reset();
		// The game's static state as a new process has it.
		SplashScene.language = null;
		GameAudio.isPaused = false;
		MissionManagerScript.missionStatus = MissionStatus.isPlaying;
		GlobalVariables.Zone = 0;
		GlobalVariables.Mission = 0;
		GameCenter.achievementDescriptions = null;
		GameCenter.loadedAchievements = null;
	}

	public void Dispose() { File.Delete(prefsFile); }

	protected static GameObject Make(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	protected static T Make<T>(string name, Transform parent = null, string tag = null) where T : Component
	{
		return Make(name, parent, tag).AddComponent<T>();
	}

	protected static string[] Logged(LogType type)
	{
		return Debug.history.Where(e => e.Key == type).Select(e => e.Value).ToArray();
	}
}

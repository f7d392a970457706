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

	/// <summary>Whatever a test did, the game logged no error on the way.</summary>
	public void Dispose()
	{
		File.Delete(prefsFile);
		Assert.Empty(Logged(LogType.Error));
	}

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

	/// <summary>A key pressed in one frame and released in the next.</summary>
	protected static void Press(KeyCode key)
	{
		Engine.keys.Add(key);
		Engine.Frame();
		Engine.keys.Remove(key);
		Engine.Frame();
	}

	/// <summary>An axis pushed in one frame and let go in the next.</summary>
	protected static void Push(string axis, float value)
	{
		Engine.axes[axis] = value;
		Engine.Frame();
		Engine.axes[axis] = 0;
		Engine.Frame();
	}

	/// <summary>A click with the mouse on an object as the camera sees it, pressed in one frame
	/// and released in the next.</summary>
	public static void Click(GameObject camera, GameObject target)
	{
		Engine.mousePosition = camera.GetComponent<Camera>().WorldToScreenPoint(target.transform.position);
		Engine.mouseButtons[0] = true;
		Engine.Frame();
		Engine.mouseButtons[0] = false;
		Engine.Frame();
	}

	protected static string[] Logged(LogType type)
	{
		return Debug.history.Where(e => e.Key == type).Select(e => e.Value).ToArray();
	}
}

// Stand-in for the game engine (UnityEngine): the frame loop and the runtime around it. The host
// (example/ or a test) builds a scene's objects, then calls Engine.Frame() frame after frame:
// Start, FixedUpdate, Update, animation and sound clocks, Invoke timers, coroutines, OnGUI, then
// the end of the frame (Destroy, level loads, input edges). Time advances by a fixed step per
// frame, scaled by Time.timeScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: scenes, the frame loop, input and contacts.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeTimer> timers = new List<InvokeTimer>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static int building;
		static string pendingLevel;

		/// <summary>Seconds of game time per frame before Time.timeScale.</summary>
		public static float step = 0.02f;
		public static int frameCount { get; private set; }
		public static bool quitRequested { get; internal set; }

		// Settings the host may change; their defaults come from the environment.
		public static RuntimePlatform platform;
		public static SystemLanguage systemLanguage;
		public static bool isEditor;

		// Input state that the host sets before a frame.
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly bool[] mouseButtons = new bool[3];
		public static Vector3 mousePosition;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static string[] joystickNames = new string[0];
		internal static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		internal static readonly bool[] lastMouseButtons = new bool[3];

		static Engine() { Reset(); }

		/// <summary>A fresh engine: no objects, timers or loads, time at 0, no input, empty log,
		/// settings from the environment and PlayerPrefs read back from their file.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			timers.Clear();
			loads.Clear();
			sceneBuilders.Clear();
			pendingLevel = null;
			building = 0;
			frameCount = 0;
			quitRequested = false;
			Time.Reset();
			keys.Clear(); lastKeys.Clear();
			Array.Clear(mouseButtons, 0, 3); Array.Clear(lastMouseButtons, 0, 3);
			mousePosition = Vector3.zero;
			axes.Clear();
			touches.Clear();
			joystickNames = new string[0];
			platform = Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.Android;
			systemLanguage = Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;
			isEditor = false;
			Application.loadedLevelName = "";
			Debug.history.Clear();
			Resources.cache.Clear();
			PlayerPrefs.Load();
			Social.Reset();
			AGSClient.Reset();
			GoogleMobileAds.Api.InterstitialAd.Reset();
		}

		/// <summary>What builds a scene's objects when the level of that name loads.</summary>
		public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

		/// <summary>Builds objects as a scene load does: every object and field is in place before
		/// the first Awake, then Awake runs in creation order.</summary>
		public static void Build(Action build)
		{
			int first = objects.Count;
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0)
				foreach (GameObject go in objects.Skip(first).ToArray())
					if (go.activeInHierarchy) Awaken(go);
		}

		/// <summary>Loads a level at once: the host's start, or a level switch at the end of a frame.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in Roots().Where(r => !r.keepOnLoad).ToArray()) DestroyNow(go);
			Application.loadedLevelName = name;
			if (sceneBuilders.TryGetValue(name, out Action build)) Build(build);
		}

		/// <summary>One frame of the game.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.Advance(step);
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once per frame here, with the same step as Update. Unity
			// runs it on its own fixed timestep, which can mean zero, one or several calls in a
			// frame.
			foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Call(b, "Update");
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is IClock clock && !c.destroyed) clock.Tick();
			foreach (InvokeTimer t in timers.ToArray())
			{
				if (t.owner == null) { timers.Remove(t); continue; }
				if (Time.time < t.due || !timers.Contains(t)) continue;
				if (t.rate >= 0) t.due += Math.Max(t.rate, step); else timers.Remove(t);
				Call(t.owner, t.method);
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.Ready) c.Resume();
			foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Call(b, "OnGUI");
			EndOfFrame();
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / step - 0.001);
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		static void EndOfFrame()
		{
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (op.progress < 0.9f) op.progress = 0.9f;
				else if (op.allowSceneActivation) { loads.Remove(op); LoadScene(op.level); op.progress = 1f; op.isDone = true; }
			}
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			Array.Copy(mouseButtons, lastMouseButtons, 3);
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		internal static AsyncOperation RequestLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { level = name };
			loads.Add(op);
			return op;
		}

		// Contacts: the host tells the engine that two colliders touch.

		/// <summary>Two 2D colliders start (Enter), go on (Stay) or stop (Exit) touching: trigger
		/// messages when either is a trigger, collision messages otherwise, on both objects.</summary>
		public static void Contact(Collider2D a, Collider2D b, ContactPhase phase = ContactPhase.Enter)
		{
			// Disabled colliders touch nothing.
			if (!a.enabled || !b.enabled) return;
			if (a.isTrigger || b.isTrigger)
			{
				SendContact(a, "OnTrigger" + phase + "2D", b);
				SendContact(b, "OnTrigger" + phase + "2D", a);
			}
			else
			{
				SendContact(a, "OnCollision" + phase + "2D", new Collision2D(b));
				SendContact(b, "OnCollision" + phase + "2D", new Collision2D(a));
			}
		}

		/// <summary>To the collider's object and, like the engine, to the object of the body it
		/// belongs to when that is a parent.</summary>
		static void SendContact(Collider2D self, string message, object arg)
		{
			SendToScripts(self.gameObject, message, arg);
			Rigidbody2D body = self.GetComponentInParent<Rigidbody2D>();
			if (body != null && body.gameObject != self.gameObject) SendToScripts(body.gameObject, message, arg);
		}

		/// <summary>Two 3D colliders meet.</summary>
		public static void Contact(Collider a, Collider b)
		{
			SendToScripts(a.gameObject, "OnCollisionEnter", new Collision(b));
			SendToScripts(b.gameObject, "OnCollisionEnter", new Collision(a));
		}

		/// <summary>The pointer clicks, enters or leaves an object's collider: OnMouseDown,
		/// OnMouseEnter or OnMouseExit.</summary>
		public static void Mouse(GameObject target, string message = "OnMouseDown") { SendToScripts(target, message, null); }

		static void SendToScripts(GameObject go, string message, object arg)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				if (b.enabled) Call(b, message, arg);
		}

		// Objects and messages.

		internal static IEnumerable<GameObject> Roots() { return objects.Where(go => go.transform.parent == null).ToArray(); }

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		static bool Live(MonoBehaviour b) { return b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		internal static void Awaken(Component c)
		{
			if (building > 0 || !(c is MonoBehaviour b) || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void Awaken(GameObject root)
		{
			if (building > 0) return;
			foreach (GameObject go in root.Hierarchy(false).ToArray())
				foreach (Component c in go.components.ToArray())
					if (go.activeInHierarchy && !c.destroyed) Awaken(c);
		}

		internal static void Deactivated(GameObject root)
		{
			foreach (GameObject go in root.Hierarchy(true).ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b)
					{
						coroutines.RemoveAll(co => co.owner == b);
						if (b.awoken && b.enabled) Call(b, "OnDisable");
					}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivated(go);
				foreach (GameObject g in go.Hierarchy(true).ToArray())
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				go.transform.SetParentLocal(null);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && c.gameObject.activeInHierarchy)
				{
					coroutines.RemoveAll(co => co.owner == b);
					if (b.enabled) Call(b, "OnDisable");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
					received |= Call(b, methodName, value, hasValue);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Calls a script's method by name, public or not, with no argument or the one
		/// given; a method that returns IEnumerator starts as a coroutine.</summary>
		internal static bool Call(MonoBehaviour b, string methodName, object value = null, bool hasValue = true)
		{
			MethodInfo[] methods = Methods(b.GetType(), methodName);
			if (methods.Length == 0) return false;
			MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == (hasValue && value != null ? 1 : 0)) ?? methods[0];
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return true; }
			if (result is IEnumerator routine) b.StartCoroutine(routine);
			return true;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				methodCache[(type, name)] = found = list.ToArray();
			}
			return found;
		}
	}

	public enum ContactPhase { Enter, Stay, Exit }

	/// <summary>A component that keeps time of its own (animations, sounds).</summary>
	internal interface IClock { void Tick(); }

	internal class InvokeTimer
	{
		public MonoBehaviour owner;
		public string method;
		public float due;
		public float rate = -1;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int resumeFrame;
		float resumeTime;
		object waitFor;

		internal bool Ready
		{
			get
			{
				if (owner == null || !owner.gameObject.activeInHierarchy) { Engine.coroutines.Remove(this); return false; }
				if (Engine.frameCount < resumeFrame || Time.time < resumeTime) return false;
				if (waitFor is Coroutine other) return other.done;
				if (waitFor is AsyncOperation op) return op.isDone;
				return true;
			}
		}

		/// <summary>Runs to the next yield; a yielded IEnumerator runs nested in place.</summary>
		internal void Resume()
		{
			resumeTime = 0;
			waitFor = null;
			while (stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogError(ex.ToString()); stack.Clear(); break; }
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				resumeFrame = Engine.frameCount + 1;
				if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
				else waitFor = y;
				return;
			}
			done = true;
			Engine.coroutines.Remove(this);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Start((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine Start(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = this, methodName = methodName };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Resume();
			return c;
		}

		/// <summary>Stops the coroutines started by this name.</summary>
		public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName); }

		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }

		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new InvokeTimer { owner = this, method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new InvokeTimer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() { Engine.timers.RemoveAll(t => t.owner == this); }
		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.timers.Any(t => t.owner == this && t.method == methodName); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;

		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; timeScale = 1f; }

		internal static void Advance(float step)
		{
			// Every clock here moves by the fixed step, and realtimeSinceStartup advances by that
			// same step rather than by wall-clock time. In Unity, realtimeSinceStartup reads the
			// real clock and deltaTime measures how long the frame actually took.
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.platform; } }
		public static SystemLanguage systemLanguage { get { return Engine.systemLanguage; } }
		public static bool isEditor { get { return Engine.isEditor; } }
		public static string loadedLevelName { get; internal set; }

		/// <summary>The game's data folder: UNITY_DATA_PATH, else the Assets folder beside the program.</summary>
		public static string dataPath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "Assets"); }
		}

		/// <summary>Whether the build's scene list (BuildScenes.txt under dataPath) names the level.</summary>
		public static bool CanStreamedLevelBeLoaded(string levelName) { return Scenes().Contains(levelName); }

		static string[] Scenes()
		{
			string file = Directory.Exists(dataPath) ? Directory.GetFiles(dataPath, "BuildScenes.txt", SearchOption.AllDirectories).FirstOrDefault() : null;
			return file == null ? new string[0] : File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
		}

		public static void LoadLevel(string name)
		{
			if (CanStreamedLevelBeLoaded(name)) Engine.RequestLevel(name);
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (CanStreamedLevelBeLoaded(name)) return Engine.RequestLevelAsync(name);
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return new AsyncOperation { isDone = true, progress = 1f };
		}

		/// <summary>
		/// Quit here only sets the flag that Run checks before each frame. A Unity player closes
		/// the application instead.
		/// </summary>
		public static void Quit() { Engine.quitRequested = true; }
	}

	public enum LogType { Error, Warning, Log }

	public static class Debug
	{
		/// <summary>Everything logged since the engine's last reset, for the host to read.</summary>
		public static readonly List<KeyValuePair<LogType, string>> history = new List<KeyValuePair<LogType, string>>();

		/// <summary>
		/// Log, LogWarning and LogError here only append to history, where the host can read them.
		/// Unity writes them to the Console and the player log.
		/// </summary>
		public static void Log(object message) { history.Add(new KeyValuePair<LogType, string>(LogType.Log, "" + message)); }
		public static void LogWarning(object message) { history.Add(new KeyValuePair<LogType, string>(LogType.Warning, "" + message)); }
		public static void LogError(object message) { history.Add(new KeyValuePair<LogType, string>(LogType.Error, "" + message)); }
		/// <summary>
		/// DrawRay draws nothing in this stub. Unity draws the ray as a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Ints kept in memory and written by Save to a file (UNITY_PLAYERPREFS, else
	/// PlayerPrefs.txt in the user's data folder), read back at the next start.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		static string FilePath
		{
			get
			{
				return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity", "PlayerPrefs.txt");
			}
		}

		internal static void Load()
		{
			ints.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.LastIndexOf('\t');
				if (tab > 0 && int.TryParse(line.Substring(tab + 1), out int value)) ints[line.Substring(0, tab)] = value;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteKey(string key) { ints.Remove(key); }
		public static void DeleteAll() { ints.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, ints.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static string[] GetJoystickNames() { return Engine.joystickNames; }
		/// <summary>
		/// GetAxis returns the same raw value the host set as GetAxisRaw. Unity smooths keyboard
		/// and joystick axes by the Input Manager's gravity and sensitivity settings.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static float GetAxisRaw(string axisName) { return Engine.axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key) && !Engine.lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !Engine.keys.Contains(key) && Engine.lastKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return Engine.mouseButtons[button]; }
		public static bool GetMouseButtonDown(int button) { return Engine.mouseButtons[button] && !Engine.lastMouseButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return !Engine.mouseButtons[button] && Engine.lastMouseButtons[button]; }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 unless the host assigns other values. Unity
		/// reports the real display or window size, and its width and height cannot be assigned.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}
}

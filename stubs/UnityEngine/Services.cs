// Stand-in for the game engine (UnityEngine): Resources (files under each Resources folder of
// Application.dataPath), the sign-in and achievements service behind Social (a plain stand-in:
// the user signs in when asked, reports are recorded, descriptions are what the host set up), and
// the engine's enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>Loads by path without extension: text files as TextAsset, .wav as AudioClip (its
	/// length read from the header), images as Sprite or Texture2D, .prefab (an XML tree of
	/// GameObject elements whose other elements are components, attributes setting their fields)
	/// as GameObject. A path with no file gives null.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, where it unloads assets that nothing references
		/// any more and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			if (cache.TryGetValue(key, out Object cached)) return cached;
			string file = Find(path);
			Object asset = file == null ? null : Read(file, type);
			if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
			return cache[key] = asset;
		}

		static string Find(string path)
		{
			if (!Directory.Exists(Application.dataPath)) return null;
			foreach (string dir in Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories))
			{
				string full = Path.Combine(dir, path);
				string folder = Path.GetDirectoryName(full);
				if (!Directory.Exists(folder)) continue;
				string match = Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault(f => !f.EndsWith(".meta"));
				if (match != null) return match;
			}
			return null;
		}

		static Object Read(string file, Type type)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt": case ".xml": case ".json": case ".bytes": case ".csv":
					return new TextAsset { text = File.ReadAllText(file) };
				case ".wav":
					return new AudioClip { length = WavLength(File.ReadAllBytes(file)) };
				case ".png": case ".jpg":
					// Images give an empty Sprite or Texture2D and the file's pixels are never
					// read, unlike Unity, which loads the image data.
					return type == typeof(Sprite) ? new Sprite() : (Object)new Texture2D();
				case ".prefab":
					return ReadObject(XElement.Load(file), null);
			}
			return null;
		}

		static float WavLength(byte[] b)
		{
			int byteRate = 0, dataSize = 0;
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
			{
				string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(b, i + 12);
				if (id == "data") dataSize = BitConverter.ToInt32(b, i + 4);
			}
			return byteRate == 0 ? 0 : (float)dataSize / byteRate;
		}

		static GameObject ReadObject(XElement e, Transform parent)
		{
			GameObject go = new GameObject((string)e.Attribute("name") ?? "GameObject", true);
			if (e.Attribute("tag") != null) go.tag = (string)e.Attribute("tag");
			if (e.Attribute("active") != null) go.SetActive((bool)e.Attribute("active"));
			if (parent != null) go.transform.SetParentLocal(parent);
			foreach (XElement child in e.Elements())
			{
				if (child.Name == "GameObject") { ReadObject(child, go.transform); continue; }
				Component c = child.Name == "Transform" ? go.transform : go.AddComponent(FindType(child.Name.LocalName));
				foreach (XAttribute a in child.Attributes()) Set(c, a.Name.LocalName, a.Value);
			}
			return go;
		}

		static Type FindType(string name)
		{
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			throw new InvalidDataException("Unknown component type " + name);
		}

		static void Set(object target, string member, string text)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, all | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Parse(text, f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(member, all | BindingFlags.DeclaredOnly);
				if (p != null) { p.SetValue(target, Parse(text, p.PropertyType)); return; }
			}
			throw new InvalidDataException("No member " + member + " on " + target.GetType().Name);
		}

		static object Parse(string text, Type type)
		{
			float[] n = type.IsValueType && !type.IsPrimitive && !type.IsEnum
				? text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray() : null;
			if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
			if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
			if (type.IsEnum) return Enum.Parse(type, text);
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}

	public static class Social
	{
		static readonly LocalUser user = new LocalUser();
		static readonly Platform platform = new Platform();
		/// <summary>The achievements set up on the service by the host.</summary>
		public static readonly List<IAchievementDescription> descriptions = new List<IAchievementDescription>();
		/// <summary>Progress reported per achievement id, as the service keeps it.</summary>
		public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public static int achievementsUIShown { get; private set; }

		internal static void Reset()
		{
			user.authenticated = false;
			descriptions.Clear();
			progress.Clear();
			achievementsUIShown = 0;
		}

		public static ISocialPlatform Active { get { return platform; } }
		public static ILocalUser localUser { get { return user; } }

		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(descriptions.ToArray()); }

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(progress.Select(p => (IAchievement)new Achievement { id = p.Key, percentCompleted = p.Value }).ToArray());
		}

		public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback)
		{
			progress[achievementID] = progressValue;
			// Always reports success at once, unlike Unity, where the callback's result depends on
			// the platform and can be false.
			callback?.Invoke(true);
		}

		/// <summary>
		/// Only counts the calls, for tests to check, unlike Unity, which opens the platform's
		/// achievements screen.
		/// </summary>
		public static void ShowAchievementsUI() { achievementsUIShown++; }

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			/// <summary>
			/// Sign-in always succeeds at once, unlike Unity, where the outcome depends on the
			/// platform and the player.
			/// </summary>
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
		}

		class Platform : ISocialPlatform
		{
			public ILocalUser localUser { get { return user; } }
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer,
		PS3, XBOX360, WiiU, PSP2, PS4, XboxOne, tvOS
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian,
		Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None, A, D, L, R, S, W, Space, Tab, Return, Escape, KeypadEnter, LeftShift, RightShift,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; }
		string title { get; }
		string achievedDescription { get; }
		string unachievedDescription { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public class AchievementDescription : IAchievementDescription
	{
		public string id { get; set; }
		public string title { get; set; }
		public string achievedDescription { get; set; }
		public string unachievedDescription { get; set; }
	}

	public class Achievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100.0; } }
	}
}

// Imported by the scripts, nothing in them used: a namespace needs a type to exist.
namespace UnityEngine.UI { internal static class Empty { } }
namespace UnityEngine.SceneManagement { internal static class Empty { } }

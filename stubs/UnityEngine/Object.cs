// Stand-in for the game engine (UnityEngine): the object model. Objects, components, the
// transform hierarchy, messages and Instantiate, plain but real, so that the game's scripts run
// under .NET. The frame loop that drives them is in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !(o == null); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && this == null); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		/// <summary>Destroyed at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null && !Engine.pendingDestroy.Contains(obj)) Engine.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// For a child object this marks its root here; Unity keeps only root objects this way
			// and, for a child, does nothing but warn.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>A deep copy of the object and its children with their components' serialized
		/// field values; references inside the copied tree point at the copies.</summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return go.Clone();
			if (original is Component c)
			{
				GameObject copy = c.gameObject.Clone();
				int index = c.gameObject.components.IndexOf(c);
				return copy.components[index];
			}
			// Any other Object, such as a Material, also throws here, while Unity copies it.
			throw new ArgumentException("The Object you want to instantiate is null.");
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		/// <summary>Copy made by Instantiate: engine components keep all their state.</summary>
		internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				// Only disabling calls the script here; Unity also calls OnEnable when a script on
				// an active object is enabled again.
				if (!value && this is MonoBehaviour b && gameObject != null && gameObject.activeInHierarchy) Engine.Call(b, "OnDisable");
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		/// <summary>Part of a loaded asset (a prefab), not of the scene.</summary>
		internal bool isAsset;
		bool active = true;
		string objectTag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!asset) Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return objectTag; } set { objectTag = value; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && !isAsset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (!wasActive && activeInHierarchy) Engine.Awaken(this);
			else if (wasActive && !activeInHierarchy) Engine.Deactivated(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			// Like the engine: this object and its active descendants.
			foreach (GameObject go in Hierarchy(false))
			{
				T found = go.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Hierarchy(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
		internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
		{
			if (!includeInactive && !active) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Hierarchy(includeInactive))
					yield return go;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.Roots())
					if (root.name == parts[0] && root.activeInHierarchy)
					{
						Transform t = root.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, and an empty array in
			// FindGameObjectsWithTag, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject Clone()
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(this, null, map);
			foreach (var pair in map)
				if (pair.Value is Component c) RemapFields(c, map);
			copy.name = name + "(Clone)";
			if (copy.activeInHierarchy) Engine.Awaken(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.active = source.active;
			copy.objectTag = source.objectTag;
			map[source] = copy;
			Transform t = copy.transform;
			t.CopyFrom(source.transform);
			map[source.transform] = t;
			if (parent != null) t.SetParentLocal(parent);
			foreach (Component c in source.components.Skip(1))
			{
				Component cc = c is MonoBehaviour ? CloneBehaviour(c) : c.CloneComponent();
				cc.gameObject = copy;
				cc.destroyed = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, t, map);
			return copy;
		}

		/// <summary>A new script with the engine's serialized fields copied: public fields and
		/// [SerializeField] ones, not [NonSerialized] ones.</summary>
		static Component CloneBehaviour(Component source)
		{
			Component copy = (Component)Activator.CreateInstance(source.GetType(), true);
			for (Type type = source.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly;
					// A public List or other class instance is shared with the original here,
					// while Unity serializes it into a separate copy; fields of types Unity can't
					// serialize, such as Dictionary, are copied as well, where Unity leaves the
					// new script's own initial value.
					if (serialized) f.SetValue(copy, f.GetValue(source));
				}
			return copy;
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (value is Array array && !f.IsInitOnly)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
				}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal void CopyFrom(Transform t)
		{
			localPosition = t.localPosition;
			localEulerAngles = t.localEulerAngles;
			localScale = t.localScale;
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Like the engine: the object keeps its place in the world.
				Vector3 world = position;
				Vector3 euler = eulerAngles;
				SetParentLocal(value);
				position = world;
				eulerAngles = euler;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		Vector3 ParentScale { get { return parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale; } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = ParentScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		/// <summary>World position: the parent's position plus the local position, scaled by the
		/// parent's scale and turned by its rotation about z (the game is 2D).</summary>
		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPosition;
				Vector3 p = parentTransform.lossyScale;
				Vector3 scaled = new Vector3(localPosition.x * p.x, localPosition.y * p.y, localPosition.z * p.z);
				return parentTransform.position + RotateZ(scaled, parentTransform.eulerAngles.z);
			}
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 p = parentTransform.lossyScale;
				Vector3 d = RotateZ(value - parentTransform.position, -parentTransform.eulerAngles.z);
				localPosition = new Vector3(Div(d.x, p.x), Div(d.y, p.y), Div(d.z, p.z));
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		internal static Vector3 RotateZ(Vector3 v, float degrees)
		{
			if (degrees == 0) return v;
			double r = degrees * Math.PI / 180.0;
			float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		public Vector3 eulerAngles
		{
			// Angles add axis by axis here; Unity composes the rotations, which agrees with this
			// only for turns about z alone, and keeps each angle within 0 to 360.
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				current = current.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (current == null) return null;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// Adds to the local angles; Unity turns about the object's own axes, which gives the same
		/// result only for turns about z.
		/// </summary>
		public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }

		/// <summary>Moves along the object's own axes, as the engine's default does.</summary>
		public void Translate(Vector3 translation) { position += RotateZ(translation, eulerAngles.z); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}

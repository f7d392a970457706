// Stand-in for the game engine (UnityEngine): the built-in components and assets the scripts use.
// Nothing is simulated or drawn: bodies keep what the scripts set, renderers keep their state,
// animation clips and sounds keep time so that the scripts see them play and end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Assets.

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds, read from the sound file.</summary>
		public float length { get; internal set; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	// Rendering.

	public class Renderer : Component
	{
		public bool enabled = true;
		Material ownMaterial;

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
			set { ownMaterial = value; }
		}

		internal override Component CloneComponent()
		{
			Renderer copy = (Renderer)base.CloneComponent();
			if (ownMaterial != null) copy.ownMaterial = new Material { color = ownMaterial.color, name = ownMaterial.name };
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// Drops the position in this stub; Unity stores it and draws the line through it.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { }
	}

	/// <summary>Maps screen points to the world for a camera looking along +z: one world unit is
	/// pixelsPerUnit pixels, and the middle of the screen is the camera's position.</summary>
	public class Camera : Behaviour
	{
		public float pixelsPerUnit = 100f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Unlike Unity, the camera's projection, size and rotation play no part: the ray starts on
		/// the camera's z plane and always points along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			float x = c.x + (position.x - Screen.width / 2f) / pixelsPerUnit;
			float y = c.y + (position.y - Screen.height / 2f) / pixelsPerUnit;
			return new Ray(new Vector3(x, y, c.z), Vector3.forward);
		}

		/// <summary>The inverse of ScreenPointToRay, for the host.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			// The z of the result is always 0 in this stub; Unity gives the point's distance from
			// the camera in world units there.
			return new Vector3((position.x - c.x) * pixelsPerUnit + Screen.width / 2f, (position.y - c.y) * pixelsPerUnit + Screen.height / 2f, 0);
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
	}

	// Physics: no simulation; contacts come from the host (Engine.Contact).

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
	}

	public class Collision2D
	{
		public Collision2D(Collider2D other) { collider = other; }
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; }
		public Rigidbody rigidbody { get { return collider.GetComponentInParent<Rigidbody>(); } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;
		public float gravityScale = 1f;
		public bool isKinematic;
		public bool freezeRotation;

		/// <summary>No simulation: a force moves nothing.</summary>
		public void AddForce(Vector2 f) { }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	/// <summary>Rays against the enabled colliders' bounds: boxes and circles placed by the
	/// object's position, the collider's offset and size or radius, and the object's scale; edges
	/// by their segments. A ray that starts inside a collider hits it at once.</summary>
	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity); }

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			Vector2 dir = ((Vector3)direction).normalized;
			RaycastHit2D best = new RaycastHit2D { distance = float.PositiveInfinity };
			// No layer mask is taken: every enabled 2D collider on an active object can be hit,
			// while Unity's default skips the Ignore Raycast layer.
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>())
				{
					if (!c.enabled) continue;
					float d = Distance(c, origin, dir);
					if (d <= distance && d < best.distance)
						best = new RaycastHit2D { collider = c, distance = d, point = origin + dir * d };
				}
			}
			return best.collider == null ? new RaycastHit2D() : best;
		}

		static float Distance(Collider2D c, Vector2 o, Vector2 dir)
		{
			Vector3 s = c.transform.lossyScale;
			Vector2 center = (Vector2)c.transform.position + new Vector2(c.offset.x * s.x, c.offset.y * s.y);
			if (c is CircleCollider2D circle)
			{
				float r = circle.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
				Vector2 m = o - center;
				float b = m.x * dir.x + m.y * dir.y, k = m.x * m.x + m.y * m.y - r * r;
				if (k <= 0) return 0;
				float disc = b * b - k;
				if (b > 0 || disc < 0) return float.PositiveInfinity;
				return -b - (float)Math.Sqrt(disc);
			}
			if (c is BoxCollider2D box)
			{
				// Boxes, and edges below, ignore the object's rotation here, unlike Unity, which
				// turns them with the transform.
				Vector2 half = new Vector2(Math.Abs(box.size.x * s.x) / 2, Math.Abs(box.size.y * s.y) / 2);
				return Physics.Slab(new[] { o.x, o.y }, new[] { dir.x, dir.y }, new[] { center.x - half.x, center.y - half.y }, new[] { center.x + half.x, center.y + half.y });
			}
			if (c is EdgeCollider2D edge)
			{
				float best = float.PositiveInfinity;
				Vector2[] p = edge.points.Select(q => center + new Vector2(q.x * s.x, q.y * s.y)).ToArray();
				for (int i = 0; i + 1 < p.Length; i++) best = Math.Min(best, Segment(o, dir, p[i], p[i + 1]));
				return best;
			}
			return float.PositiveInfinity;
		}

		static float Segment(Vector2 o, Vector2 dir, Vector2 a, Vector2 b)
		{
			Vector2 e = b - a;
			float den = dir.x * e.y - dir.y * e.x;
			if (Math.Abs(den) < 1e-9f) return float.PositiveInfinity;
			Vector2 w = a - o;
			float t = (w.x * e.y - w.y * e.x) / den, u = (w.x * dir.y - w.y * dir.x) / den;
			return t >= 0 && u >= 0 && u <= 1 ? t : float.PositiveInfinity;
		}
	}

	/// <summary>Rays against the enabled box colliders, placed as in Physics2D.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (BoxCollider c in go.GetComponents<BoxCollider>())
				{
					if (!c.enabled) continue;
					Vector3 s = c.transform.lossyScale, p = c.transform.position;
					Vector3 center = p + new Vector3(c.center.x * s.x, c.center.y * s.y, c.center.z * s.z);
					Vector3 half = new Vector3(Math.Abs(c.size.x * s.x), Math.Abs(c.size.y * s.y), Math.Abs(c.size.z * s.z)) / 2;
					Vector3 lo = center - half, hi = center + half;
					Vector3 o = ray.origin, d = ray.direction;
					// A ray from inside a box hits it at distance 0 here, while Unity's 3D raycast
					// skips colliders that contain its origin; layers and rotation are ignored
					// too.
					float t = Slab(new[] { o.x, o.y, o.z }, new[] { d.x, d.y, d.z }, new[] { lo.x, lo.y, lo.z }, new[] { hi.x, hi.y, hi.z });
					if (t < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = t, point = o + d * t };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Distance along a ray to an axis-aligned box, 0 from inside, infinity on a miss.</summary>
		internal static float Slab(float[] o, float[] d, float[] lo, float[] hi)
		{
			float tMin = 0, tMax = float.PositiveInfinity;
			for (int i = 0; i < o.Length; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax) return float.PositiveInfinity;
			}
			return tMin;
		}
	}

	// Particles: no particles, only their switches.

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class EllipsoidParticleEmitter : ParticleEmitter { }

	// Clips that keep time.

	/// <summary>Animation clips play by name for their length (the host's, else defaultLength),
	/// then stop. Play() plays the default clip.</summary>
	public class Animation : Behaviour, IEnumerable, IClock
	{
		public static float defaultLength = 1f;
		public string clip = "";
		public readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
		public readonly List<string> played = new List<string>();
		string current;
		float elapsed;

		public bool isPlaying { get { return current != null; } }
		public bool IsPlaying(string name) { return current == name; }
		public string playing { get { return current; } }

		public bool Play() { return Play(clip); }

		public bool Play(string name)
		{
			current = name;
			elapsed = 0;
			played.Add(name);
			// Always true in this stub, even for a name with no clip; Unity returns false when the
			// clip can't be played.
			return true;
		}

		public void Stop() { current = null; }

		void IClock.Tick()
		{
			if (current == null) return;
			elapsed += Time.deltaTime;
			if (elapsed >= (lengths.TryGetValue(current, out float l) ? l : defaultLength)) current = null;
		}

		/// <summary>
		/// Yields the clip names from lengths as strings; Unity's Animation enumerates
		/// AnimationState objects.
		/// </summary>
		public IEnumerator GetEnumerator() { return lengths.Keys.ToList().GetEnumerator(); }

		internal override Component CloneComponent()
		{
			Animation copy = (Animation)Activator.CreateInstance(GetType());
			copy.clip = clip;
			foreach (var p in lengths) copy.lengths[p.Key] = p.Value;
			return copy;
		}
	}

	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Plays its clip for the clip's length (in unscaled time) unless it loops.</summary>
	public class AudioSource : Behaviour, IClock
	{
		public AudioClip clip;
		public bool loop, mute, bypassEffects, ignoreListenerVolume;
		public float volume = 1f, dopplerLevel = 1f, spatialBlend;
		public AudioRolloffMode rolloffMode;
		public AudioVelocityUpdateMode velocityUpdateMode;
		bool playing, paused;
		float elapsed;

		public bool isPlaying { get { return playing && !paused; } }
		/// <summary>
		/// Read-only here; in Unity a script can also set time to seek within the clip.
		/// </summary>
		public float time { get { return elapsed; } }

		public void Play()
		{
			if (clip == null) return;
			playing = true; paused = false; elapsed = 0;
		}

		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }
		public void Stop() { playing = false; paused = false; elapsed = 0; }

		void IClock.Tick()
		{
			if (!isPlaying) return;
			elapsed += Time.unscaledDeltaTime;
			if (elapsed >= clip.length)
			{
				if (loop) elapsed = 0;
				else playing = false;
			}
		}
	}
}

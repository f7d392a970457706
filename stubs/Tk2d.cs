// Stand-in for the 2D Toolkit plug-in (tk2d* types, global namespace): sprites, sprite animation,
// text and the camera, plain. Sprite collections are engine assets that are not here, so a
// sprite's definition is made by name the first time it is asked for, 1x1 unless the host sets
// its size; animation clips play for their length (the host's, else defaultLength) and then stop
// and call AnimationCompleted.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	static readonly List<tk2dSpriteDefinition> all = new List<tk2dSpriteDefinition>();
	public string name;
	public Vector3 size = new Vector3(1, 1, 0);

	public Bounds GetBounds() { return new Bounds(Vector3.zero, size); }

	/// <summary>The definition of that name, made the first time.</summary>
	public static tk2dSpriteDefinition Get(string name)
	{
		int id = all.FindIndex(d => d.name == name);
		if (id < 0) { all.Add(new tk2dSpriteDefinition { name = name }); id = all.Count - 1; }
		return all[id];
	}

	internal static int IdOf(string name) { Get(name); return all.FindIndex(d => d.name == name); }
	internal static tk2dSpriteDefinition ById(int id) { while (all.Count <= id) Get("sprite" + all.Count); return all[id]; }
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public bool FlipX;
	public int SortingOrder;
	[SerializeField] int id;

	public int spriteId { get { return id; } set { id = value; } }
	public tk2dSpriteDefinition CurrentSprite { get { return tk2dSpriteDefinition.ById(id); } }

	public void SetSprite(string spriteName) { id = tk2dSpriteDefinition.IdOf(spriteName); }
	public void SetSprite(int newSpriteId) { id = newSpriteId; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour, IClock
{
	public static float defaultLength = 1f;
	/// <summary>Frames per second of every clip, for CurrentFrame.</summary>
	public static float fps = 10f;
	public string defaultClip = "";
	public Dictionary<string, float> lengths = new Dictionary<string, float>();
	public readonly List<string> played = new List<string>();
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip clip;
	bool playing;
	float elapsed;

	public tk2dSpriteAnimationClip CurrentClip { get { return clip; } }
	public int CurrentFrame { get { return clip == null ? 0 : (int)Math.Min(elapsed * fps, Math.Max(0, Length * fps - 1)); } }
	public bool Paused { get; set; }
	public bool Playing { get { return playing; } }
	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }
	float Length { get { return lengths.TryGetValue(clip.name, out float l) ? l : defaultLength; } }

	public bool IsPlaying(string name) { return playing && clip.name == name; }
	public void Play() { Play(clip != null ? clip.name : defaultClip); }

	public void Play(string name)
	{
		if (playing && clip.name == name) return;
		clip = new tk2dSpriteAnimationClip { name = name };
		playing = true;
		Paused = false;
		elapsed = 0;
		played.Add(name);
	}

	public void Stop() { playing = false; }

	void IClock.Tick()
	{
		if (!playing || Paused) return;
		elapsed += Time.deltaTime;
		if (elapsed < Length) return;
		playing = false;
		AnimationCompleted?.Invoke(this, clip);
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = new Vector3(1, 1, 1);
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;

	public Camera ScreenCamera { get { return GetComponent<Camera>() ?? gameObject.AddComponent<Camera>(); } }
}

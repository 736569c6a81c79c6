// Stand-in for the Unity engine's rendering, sound, animation and effect components (the engine is
// not rebuilt and nothing is drawn or heard): they keep the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			foreach (var p in source.colors) colors[p.Key] = p.Value;
			foreach (var p in source.offsets) offsets[p.Key] = p.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		Material shared;
		bool own;

		/// <summary>The renderer's own copy of its material, made on first use, as the engine does.</summary>
		public Material material
		{
			get
			{
				if (!own) { shared = shared == null ? new Material() : new Material(shared); own = true; }
				return shared;
			}
			set { shared = value; own = true; }
		}
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		internal override void OnCloned() { own = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		/// <summary>
		/// This stub computes nothing here; in Unity these two calls rebuild the mesh's normals and
		/// its bounds from the vertices.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		Mesh own;
		public Mesh sharedMesh;
		/// <summary>
		/// Unlike Unity, which hands out a copy of the shared mesh on the first read of mesh, this
		/// stub returns the shared mesh object itself, so edits to it also change sharedMesh.
		/// </summary>
		public Mesh mesh { get { return own ?? (own = sharedMesh ?? new Mesh()); } set { own = value; } }
		internal override void OnCloned() { own = null; }
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public float range = 10;
		public Color color = Color.white;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	/// <summary>A perspective camera: projection from its transform, field of view and the screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = Color.black;

		float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Math.Abs(d.z) < 1e-5f ? 1e-5f : d.z;
			return new Vector3(Screen.width / 2f + d.x / z * Focal, Screen.height / 2f + d.y / z * Focal, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 d = new Vector3((position.x - Screen.width / 2f) * position.z / Focal, (position.y - Screen.height / 2f) * position.z / Focal, position.z);
			return transform.position + transform.rotation * d;
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		float playedAt = float.NegativeInfinity;
		public void Play() { playedAt = Time.time; }
		public void Stop() { playedAt = float.NegativeInfinity; }
		/// <summary>Alive for `duration` seconds after Play.</summary>
		public bool IsAlive() { return Time.time - playedAt < duration; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int particleCount { get; private set; }
		public void Emit() { particleCount++; }
		public void Reinitialize() { particleCount = 0; }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool mute;
		bool playing;
		float startedAt;
		/// <summary>Until stopped or paused, and for a clip not looping, until it has played its length.</summary>
		public bool isPlaying { get { return playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); } }
		/// <summary>The clips played, latest last, for the host and the tests to hear.</summary>
		public readonly List<AudioClip> Played = new List<AudioClip>();
		public void Play() { playing = clip != null; startedAt = Time.realtimeSinceStartup; if (clip != null) Played.Add(clip); }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Unlike Unity, where a one-shot sound makes isPlaying true while it plays, this stub only
		/// records the clip in Played and leaves isPlaying as it was.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { if (clip != null) Played.Add(clip); }
		internal override void OnCloned() { playing = false; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float time;
		public float length = 1;
		public WrapMode wrapMode = WrapMode.Default;
		public bool enabled;
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	/// <summary>Clips are made on first use, a second long unless the host sets their length; a
	/// clip plays until it ends at its speed (a looping one until stopped).</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool isPlaying { get { return current != null && current.enabled; } }
		public bool IsPlaying(string name) { return isPlaying && current.name == name; }
		/// <summary>The clip playing now, or null.</summary>
		public AnimationState Current { get { return isPlaying ? current : null; } }
		public bool Play() { return current != null && Play(current.name); }
		/// <summary>Starts the clip, unless it is playing already.</summary>
		public bool Play(string name)
		{
			if (IsPlaying(name)) return true;
			if (current != null) current.enabled = false;
			current = this[name];
			current.time = 0;
			current.enabled = true;
			return true;
		}
		public void Stop() { if (current != null) current.enabled = false; }

		internal void Advance(float dt)
		{
			if (!isPlaying || !enabled) return;
			current.time += dt * current.speed;
			WrapMode mode = current.wrapMode != WrapMode.Default ? current.wrapMode : wrapMode;
			if (current.time < current.length || mode == WrapMode.ClampForever) return;
			if (mode == WrapMode.Loop) current.time %= current.length;
			else current.enabled = false;
		}

		internal override void OnCloned()
		{
			var copy = new Dictionary<string, AnimationState>();
			foreach (var p in states)
				copy[p.Key] = new AnimationState { name = p.Key, speed = p.Value.speed, length = p.Value.length, wrapMode = p.Value.wrapMode };
			states = copy;
			current = null;
		}
	}
}

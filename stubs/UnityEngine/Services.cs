// Stand-in for the Unity engine's services (the engine is not rebuilt): time, input fed by the
// host, the phone's screen, the application, saved preferences, resources and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
			time += deltaTime;
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = smoothDeltaTime = time = realtimeSinceStartup = 0;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public enum KeyCode { None, Escape, Menu, Space, Return }

	/// <summary>The host sets what a player's hand does; each frame reads it as the engine's input.</summary>
	public static class Input
	{
		static readonly bool[] held = new bool[3], was = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static void SetMouseButton(int button, bool isDown) { held[button] = isDown; }
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetTouches(params Touch[] touches) { touchList = touches; }

		internal static void BeginFrame()
		{
			for (int i = 0; i < held.Length; i++)
			{
				down[i] = held[i] && !was[i];
				up[i] = !held[i] && was[i];
				was[i] = held[i];
			}
			keysDown.Clear();
			keysDown.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void Reset()
		{
			Array.Clear(held, 0, 3); Array.Clear(was, 0, 3); Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
			pressed.Clear(); keysDown.Clear(); axes.Clear();
			touchList = new Touch[0];
			mousePosition = acceleration = Vector3.zero;
		}

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	/// <summary>A phone held sideways.</summary>
	public static class Screen
	{
		/// <summary>
		/// Unlike Unity, which reports the device's real resolution, this stub always gives a fixed
		/// 800 by 480 screen.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>
		/// Unlike Unity, which reports the platform the game runs on, this stub always reports
		/// Android.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static string loadedLevelName { get { return Engine.SceneName; } }

		/// <summary>Ends the host's loop.</summary>
		public static void Quit() { Engine.Running = false; }

		/// <summary>Loads a scene the host registered; progress rises over about a second.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!Engine.HasScene(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			// A second request for the scene being loaded is the same load.
			if (Engine.Loading == null || Engine.Loading.scene != name) Engine.Loading = new AsyncOperation { scene = name };
			return Engine.Loading;
		}

		public static void CaptureScreenshot(string filename)
		{
			// Unlike Unity, which writes an image file, this stub only logs the request.
			Debug.Log("CaptureScreenshot " + filename + ": no renderer here, nothing captured");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Saved values in a file, so that a second run sees the first run's saves.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values;

		/// <summary>The file the values are kept in; the host or a test may point it elsewhere.</summary>
		public static string Path
		{
			get { return path ?? (path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")); }
			set { path = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(Path))
					foreach (string line in File.ReadAllLines(Path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(Path, Values.Select(p => p.Key + "\t" + p.Value));
		}

		/// <summary>
		/// Unlike Unity, which writes preferences to disk on Save or when the application quits,
		/// this stub rewrites the whole file after every single set.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	/// <summary>Loads from `Resources/` beside the program: a text or data file as a TextAsset.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path) ?? "");
			string name = System.IO.Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => System.IO.Path.GetFileNameWithoutExtension(f) == name || System.IO.Path.GetFileName(f) == name);
			if (file == null) return null;
			// Unlike Unity, which loads the real image with its real size, this stub returns an
			// empty 1 by 1 texture for a .png or .jpg file.
			if (file.EndsWith(".png") || file.EndsWith(".jpg")) return new Texture2D(1, 1) { name = name };
			return new TextAsset(File.ReadAllBytes(file)) { name = name };
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogDensity;
		public static Color fogColor;
	}
}

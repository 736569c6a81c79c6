// Stand-in for the Unity engine's player loop (the engine is not rebuilt). The host (examples/Play,
// the tests) registers scenes built in code, loads one and steps frames; each frame runs as the
// engine runs it: Start once before the first Update, Update, invokes and coroutines, physics,
// LateUpdate, animations, then the frame's Destroy calls. Scripts' private methods are found by
// name, as the engine finds them. Only objects active in the hierarchy run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Object> PendingDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>While true (a scene or a copy being built), new components wait to wake.</summary>
		public static bool Building;
		public static string SceneName { get; private set; }
		/// <summary>False once Application.Quit is called.</summary>
		public static bool Running = true;
		internal static AsyncOperation Loading;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static bool HasScene(string name) { return scenes.ContainsKey(name); }

		/// <summary>Replaces the scene: every object not kept is removed, the scene is built, then woken.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in Objects.ToArray())
				if (!go.keepOnLoad && (go.transform.parent == null || !go.transform.root.gameObject.keepOnLoad)) Remove(go);
			SceneName = name;
			Building = true;
			try { scenes[name](); }
			finally { Building = false; }
			foreach (GameObject go in Objects.ToArray()) if (go.transform.parent == null) Activate(go);
		}

		/// <summary>Forgets everything: objects, scenes, time, input, errors and the load in progress.</summary>
		public static void Reset()
		{
			Objects.Clear();
			PendingDestroy.Clear();
			Errors.Clear();
			scenes.Clear();
			Loading = null;
			Running = true;
			Building = false;
			SceneName = null;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
		}

		/// <summary>Runs frames of `frameTime` seconds for `seconds` of real time.</summary>
		public static void Run(float seconds, float frameTime = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f && Running; t += frameTime) Step(frameTime);
		}

		public static void Step(float dt)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
			{
				if (b.started || !IsLive(b)) continue;
				b.started = true;
				object r = Call(b, "Start", null);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			foreach (MonoBehaviour b in live) if (b.started && IsLive(b)) Call(b, "Update", null);
			foreach (MonoBehaviour b in live) if (IsLive(b)) RunTimers(b);
			foreach (MonoBehaviour b in live) if (b.gameObject.activeInHierarchy) RunRoutines(b);
			Physics.Step();
			foreach (MonoBehaviour b in live) if (b.started && IsLive(b)) Call(b, "LateUpdate", null);
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) if (c is Animation) ((Animation)c).Advance(Time.deltaTime);
			}
			DestroyPending();
			if (Loading != null)
			{
				Loading.progress = Math.Min(1f, Loading.progress + dt);
				if (Loading.progress >= 1f)
				{
					AsyncOperation op = Loading;
					Loading = null;
					LoadScene(op.scene);
					op.isDone = true;
				}
			}
		}

		/// <summary>Sends a message to every script, as the engine does for application events.</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour b in Live()) Call(b, message, value);
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour && IsLive((MonoBehaviour)c)) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool IsLive(MonoBehaviour b) { return b.enabled && !b.destroyed && b.awoken && b.gameObject.activeInHierarchy; }

		static void RunTimers(MonoBehaviour b)
		{
			foreach (Timer t in b.invokes.ToArray())
			{
				if (t.due > Time.time + 1e-5f || !b.invokes.Contains(t)) continue;
				if (t.rate < 0) b.invokes.Remove(t);
				else t.due += Math.Max(t.rate, 1e-3f);
				Call(b, t.method, null);
			}
		}

		static void RunRoutines(MonoBehaviour b)
		{
			foreach (Routine r in b.routines.ToArray())
			{
				if (r.frame >= Time.frameCount || !b.routines.Contains(r)) continue;
				if (r.wait is AsyncOperation && !((AsyncOperation)r.wait).isDone) continue;
				if (r.wait is Coroutine && !((Coroutine)r.wait).done) continue;
				if (r.resumeAt > Time.time) continue;
				Advance(r);
				if (r.handle.done) b.routines.Remove(r);
			}
		}

		internal static void Advance(Routine r)
		{
			r.frame = Time.frameCount;
			r.wait = null;
			r.resumeAt = 0;
			if (!r.handle.routine.MoveNext()) { r.handle.done = true; return; }
			object y = r.handle.routine.Current;
			if (y is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			else r.wait = y;
		}

		static void DestroyPending()
		{
			Object[] list = PendingDestroy.ToArray();
			PendingDestroy.Clear();
			foreach (Object o in list)
			{
				if (o is GameObject) Remove((GameObject)o);
				else if (o is Component && !(o is Transform))
				{
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
			}
		}

		static void Remove(GameObject go)
		{
			foreach (GameObject g in go.SelfAndDescendants().ToArray())
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				Objects.Remove(g);
			}
			if (go.transform.parent != null) go.transform.SetParentLocal(null);
		}

		internal static void Added(Component c)
		{
			if (!Building && c.gameObject.activeInHierarchy) Wake(c);
		}

		internal static void Activate(GameObject root)
		{
			if (Building || !root.activeInHierarchy) return;
			foreach (GameObject go in root.SelfAndDescendants().ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) if (!c.awoken) Wake(c);
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (!wasActive) Activate(go);
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake", null);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls the named method if the script has one; an exception is printed and the
		/// frame goes on, as in the engine.</summary>
		internal static object Call(Component c, string name, object arg)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}

		/// <summary>Every exception a script threw, for the host and the tests to see.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal class Timer
		{
			public string method;
			public float due, rate;
		}

		internal class Routine
		{
			public Coroutine handle;
			public object wait;
			public float resumeAt;
			public int frame;
		}
	}
}

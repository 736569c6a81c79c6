// Stand-in for the Unity engine's object model (the engine is not rebuilt): objects, components,
// scripts and the messages the engine sends them, enough for the game's scripts to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only this conversion checks destroyed: a == null test on a destroyed object compares
		/// references and finds it not null, unlike Unity, where a destroyed object equals null.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = GameObject.CloneHierarchy(source);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Engine.Activate(copy);
			if (original is Component) return copy.GetComponent(original.GetType());
			return copy;
		}

		/// <summary>Removes the object at the end of the frame, as the engine does.</summary>
		public static void Destroy(Object obj) { if (obj != null) Engine.PendingDestroy.Add(obj); }
		/// <summary>
		/// The delay is ignored, so the object goes at the end of this frame, unlike Unity, which
		/// waits that many seconds.
		/// </summary>
		public static void Destroy(Object obj, float delay) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null) go.keepOnLoad = true;
		}

		public static Object[] FindSceneObjectsOfType(Type type)
		{
			if (type == typeof(GameObject)) return Engine.Objects.Where(g => !g.destroyed).ToArray();
			return Engine.Objects.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}
		public static Object FindObjectOfType(Type type) { return FindSceneObjectsOfType(type).FirstOrDefault(); }

		/// <summary>
		/// Gives the bare name, where Unity adds the type in brackets.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.Objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		/// <summary>The object's own flag, as the engine's old `active` is.</summary>
		public bool active
		{
			get { return activeSelf; }
			set
			{
				bool was = activeInHierarchy;
				activeSelf = value;
				Engine.ActivationChanged(this, was);
			}
		}
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) { active = value; }
		public void SetActiveRecursively(bool state)
		{
			bool was = activeInHierarchy;
			foreach (GameObject go in SelfAndDescendants()) go.activeSelf = state;
			Engine.ActivationChanged(this, was);
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.SelfAndDescendants()) yield return go;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return c as T;
			return null;
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }
		/// <summary>
		/// Inactive children are searched too, unlike Unity, which skips inactive objects by
		/// default here and in GetComponentsInChildren.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			foreach (GameObject go in SelfAndDescendants())
			{
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : class
		{
			return SelfAndDescendants().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		/// <summary>
		/// A tag that is not defined simply finds nothing here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy && !g.destroyed);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(g => g.tag == tag && g.activeInHierarchy && !g.destroyed).ToArray();
		}
		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.destroyed);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>Calls the named method on every script of this object that has one.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// A message no script takes is silently dropped here, while Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, methodName, value);
		}

		/// <summary>A copy of the object and its children, whose references inside the copied
		/// hierarchy point at the copies, as the engine's Instantiate makes them.</summary>
		internal static GameObject CloneHierarchy(GameObject source)
		{
			bool building = Engine.Building;
			Engine.Building = true; // the copies wake once the whole copy is made
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(source, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.parent = null;
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			copy.name = source.name + "(Clone)";
			Engine.Building = building;
			return copy;
		}

		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = CopyObjects(child.gameObject, map);
				cc.transform.SetParentLocal(copy.transform);
			}
			return copy;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>
		/// Every instance field is copied, private ones included, whereas Unity's Instantiate
		/// copies only serialized fields and leaves the rest at their defaults.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(from);
					if (v is Object && map.ContainsKey((Object)v)) v = map[(Object)v];
					else if (v != null && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is string) && !(v is Array))
						v = memberwiseClone.Invoke(v, null); // a nested settings class is copied, not shared
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							object e = a.GetValue(i);
							if (e is Object && map.ContainsKey((Object)e)) a.SetValue(map[(Object)e], i);
						}
						v = a;
					}
					f.SetValue(to, v);
				}
			}
			to.OnCloned();
			Engine.Added(to);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		/// <summary>
		/// name is copied when the object is set, so a later rename, such as the (Clone) suffix,
		/// does not reach the components, unlike Unity, where a component's name is its object's.
		/// </summary>
		public GameObject gameObject { get { return go; } internal set { go = value; name = value.name; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public GUIText guiText { get { return go.guiText; } }
		public Camera camera { get { return go.camera; } }
		public Light light { get { return go.light; } }
		public AudioSource audio { get { return go.audio; } }

		/// <summary>Lets a copied component give itself what it must not share with the original.</summary>
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, as Unity does.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal bool done;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Engine.Timer> invokes = new List<Engine.Timer>();
		internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		/// <summary>Calls the method after `time` seconds, then every `repeatRate` seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Engine.Timer { method = methodName, due = Time.time + time, rate = repeatRate });
		}

		/// <summary>Runs the routine to its first yield now, then on from frame to frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { handle = new Coroutine { routine = routine } };
			routines.Add(r);
			Engine.Advance(r);
			return r.handle;
		}
		public Coroutine StartCoroutine(string methodName)
		{
			// A name with no such method throws NullReferenceException here, where Unity logs an
			// error and starts nothing.
			MethodInfo m = Engine.Find(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}
}

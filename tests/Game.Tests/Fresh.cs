using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Starts a test from nothing: its own saved prefs, no scenes, and the game's singletons cleared.</summary>
static class Fresh
{
	public static void Start()
	{
		Engine.Reset();
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		foreach (Type t in new[] { typeof(DataManager), typeof(StoreManager), typeof(Pool), typeof(Gesture), typeof(SystemControl), typeof(Statistics3d), typeof(MusicManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == t) f.SetValue(null, null);
	}
}

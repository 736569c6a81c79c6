using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Starts a test from nothing: its own saved prefs, no scenes, and the game's singletons
/// cleared; then loads the example's scenes as the start does.</summary>
static class Fresh
{
	public static StringWriter Log;
	public static Host Host;

	public static void Start()
	{
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		ForgetSingletons();
	}

	/// <summary>What a restart of the program forgets; the saved prefs stay.</summary>
	public static void ForgetSingletons()
	{
		foreach (Type t in new[] { typeof(DataManager), typeof(StoreManager), typeof(Pool), typeof(Gesture), typeof(SystemControl), typeof(Statistics3d), typeof(MusicManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == t) f.SetValue(null, null);
		typeof(SystemControl).GetField("InitState", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, GameState.Menu);
		Player.CiTieAction = Player.PlayerHitCoin = false;
	}

	/// <summary>Loads a scene of the example; unless `beginner`, the tutorial counts as done.</summary>
	public static Host Load(string scene = "RandomMap", bool beginner = false, int gold = 0)
	{
		Start();
		if (!beginner) DataManager.GetInstance().SetBeginner(1);
		DataManager.GetInstance().AddToTatalGoldCount(gold);
		Log = new StringWriter();
		Console.SetOut(Log);
		Scenes.Register();
		Engine.LoadScene(scene);
		Host = new Host(Log);
		return Host;
	}

	/// <summary>The game scene with its logo skipped: the menu.</summary>
	public static Host Menu(bool beginner = false, int gold = 0)
	{
		Load("RandomMap", beginner, gold);
		Host.Wait(2);
		Host.Tap(new Vector3(400, 240, 0));
		Host.Wait(0.5f);
		return Host;
	}

	/// <summary>A run started from the menu, `seconds` in.</summary>
	public static Host Run(float seconds, bool beginner = false, int gold = 0)
	{
		Menu(beginner, gold);
		Host.Tap("BTNSTART");
		Host.Wait(seconds);
		return Host;
	}

	/// <summary>How many times the game logged an event starting with `text` to the phone.</summary>
	public static int Logged(string text) { return Log.ToString().Split('\n').Count(l => l.StartsWith("android: logTalkingData " + text)); }

	public static SystemControl Sys { get { return SystemControl.Instance; } }
	public static Player Player { get { return Sys.Trans_Player.GetComponent<Player>(); } }
	public static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	public static GameObject Named(string name) { return Engine.Objects.Find(o => o.name == name); }
}

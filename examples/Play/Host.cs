// The host's commands: what a person's hand and the phone do to the game, and what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the game one frame at a time and turns each text command into simulated touches, tilts,
/// keys or messages, stepping frames after each one so the game reacts before the next command.
/// Step is the only place that advances the engine, and it also reports changes to lastState.
/// </summary>
public class Host
{
	/// <summary>
	/// This is one frame of game time, so 30 steps make one second: Wait(1) runs 30 frames.
	/// </summary>
	public const float Frame = 1f / 30f;
	readonly TextWriter output;
	/// <summary>
	/// Starts out null, so the first step taken inside RandomMap always prints the state, because
	/// null differs from any GameState value.
	/// </summary>
	GameState? lastState;

	public Host(TextWriter output) { this.output = output; }

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way on every machine locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs frames for the given seconds, printing each change of game state.</summary>
	public void Wait(float seconds)
	{
		// Adding 1/30 thirty times can leave t just under 1. The 1e-4 margin stops that from
		// adding a 31st frame. The loop also ends early once the engine stops running.
		for (float t = 0; t < seconds - 1e-4f && Engine.Running; t += Frame) Step();
	}

	public void Step()
	{
		Engine.Step(Frame);
		SystemControl sys = SystemControl.Instance;
		// Outside RandomMap, or before a SystemControl exists, nothing is printed and lastState
		// keeps its old value.
		if (sys == null || Engine.SceneName != "RandomMap") return;
		if (lastState != sys.CurrentState) output.WriteLine("state: " + sys.CurrentState);
		lastState = sys.CurrentState;
	}

	public void Do(string line)
	{
		// Runs of spaces are dropped, so "tap  BTNSTART" still works. A missing argument or an
		// empty line throws an index error, which Program catches and prints.
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (a[0])
		{
			case "wait": Wait(F(a[1])); break;
			case "tap":
				// Two numbers mean a screen point; a single word means a button tag.
				if (a.Length == 3) Tap(new Vector3(F(a[1]), F(a[2]), 0));
				else Tap(a[1]);
				break;
			case "swipe": Swipe(a[1]); break;
			// Only the x axis of the acceleration is set; y and z are zeroed.
			case "tilt": Input.acceleration = new Vector3(F(a[1]), 0, 0); Step(); break;
			// Any key name other than "menu" presses Escape.
			case "key": Input.PressKey(a[1] == "menu" ? KeyCode.Menu : KeyCode.Escape); Step(); break;
			case "press": Press(a[1], a[2]); break;
			// The amount is sent as the raw string, without being parsed.
			case "coins": GameObject.Find("AndroidPlugins").SendMessage("AddCoins", a[1]); Step(); break;
			case "pause": Engine.Broadcast("OnApplicationPause", true); Step(); break;
			case "focus": Engine.Broadcast("OnApplicationFocus", false); Step(); break;
			case "state": output.WriteLine(State()); break;
			case "quit": Application.Quit(); break;
			default: throw new ArgumentException("unknown command " + a[0]);
		}
	}

	/// <summary>A touch on the 3D button with that tag, through the menu's pointer trigger.</summary>
	public void Tap(string tag)
	{
		GameObject button = GameObject.FindGameObjectWithTag(tag);
		if (button == null) throw new ArgumentException("no button " + tag + " is shown");
		// The 3D buttons sit under the fore camera at y -1000, so their world position has to be
		// projected through that camera to get a screen point.
		MenuEvent pointer = (MenuEvent)UnityEngine.Object.FindObjectOfType(typeof(MenuEvent));
		Tap(pointer.ForeCamera.WorldToScreenPoint(button.transform.position));
	}

	public void Tap(Vector3 screen)
	{
		Input.mousePosition = screen;
		Input.SetMouseButton(0, true);
		// The button is held for two steps and released for two, so both the press and the release
		// last more than one frame.
		Step();
		Step();
		Input.SetMouseButton(0, false);
		Step();
		Step();
	}

	/// <summary>A finger drawn 120 pixels across the screen's middle over a few frames.</summary>
	public void Swipe(string direction)
	{
		Vector3 d = direction == "left" ? new Vector3(-1, 0) : direction == "right" ? new Vector3(1, 0)
			: direction == "up" ? new Vector3(0, 1) : direction == "down" ? new Vector3(0, -1) : throw new ArgumentException("swipe left|right|up|down");
		// The finger starts at the screen centre and moves 40, 80 and then 120 pixels in the
		// chosen direction, one step each. For example, "left" on a 800-wide screen goes from x
		// 400 down to 280.
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Input.mousePosition = start;
		Input.SetMouseButton(0, true);
		Step();
		for (int i = 1; i <= 3; i++) { Input.mousePosition = start + d * (40 * i); Step(); }
		Input.SetMouseButton(0, false);
		Step();
	}

	/// <summary>What an EZ GUI button of the scene does when pressed: a method of the form buttons'
	/// handler, Press on a button, toggle or store row, or the gift form's own. Nothing else is sent.</summary>
	public void Press(string objectName, string method)
	{
		// Several objects can share a name. Active ones sort first, and because OrderBy keeps
		// order among equal keys, the first active object in Engine.Objects wins.
		GameObject go = Engine.Objects.Where(o => o.name == objectName).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (go == null) throw new ArgumentException("no object " + objectName);
		// DeclaredOnly limits the check to public instance methods written on ez_btnEvents itself.
		// Inherited ones such as ToString are refused.
		bool sent = go.GetComponent<ez_btnEvents>() != null && typeof(ez_btnEvents).GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null
			|| method == "Press" && (go.GetComponent<UIButton>() != null || go.GetComponent<UIStateToggleBtn>() != null)
			|| go.GetComponent<SystemControl>() != null && (method == "ShowGiftUI" || method == "CloseGiftUI");
		// A refused message prints an error and takes no frame, so the game is left untouched.
		if (!sent)
		{
			output.WriteLine("error: no button of the scene sends " + method + " to " + objectName);
			return;
		}
		go.SendMessage(method);
		Step();
	}

	/// <summary>The triggers on the road ahead of the runner, nearest first, with their distance:
	/// what a player sees coming.</summary>
	public List<KeyValuePair<string, float>> Ahead(float range = 40)
	{
		Transform p = SystemControl.Instance.Trans_Player;
		var seen = new List<KeyValuePair<string, float>>();
		foreach (Collider c in UnityEngine.Object.FindSceneObjectsOfType(typeof(Collider)))
		{
			// Untagged and WATER triggers are skipped: the large water tiles and untagged boxes
			// are not obstacles.
			if (!c.isTrigger || !c.enabled || !c.gameObject.activeInHierarchy || c.tag == "Untagged" || c.tag == "WATER") continue;
			Bounds b = c.bounds;
			Vector3 d = b.center - p.position;
			// along is how far the trigger's centre lies along the runner's forward direction.
			// depth is the box's half-length projected on that direction.
			float along = Vector3.Dot(d, p.forward), depth = Mathf.Abs(Vector3.Dot(b.extents, p.forward));
			float side = Mathf.Abs(Vector3.Dot(d, p.right)) - Mathf.Abs(Vector3.Dot(b.extents, p.right));
			// A trigger is kept when part of it lies between the runner and range metres ahead,
			// when the runner's line comes within 0.5 m of its side, and when it is within 5 m in
			// height. For example, a centre 12 m ahead with depth 0.3 is reported as 11.7 m. A box
			// the runner is already inside is reported as 0.
			if (along + depth > 0 && along - depth < range && side < 0.5f && Mathf.Abs(d.y) < 5)
				seen.Add(new KeyValuePair<string, float>(c.tag, Mathf.Max(0, along - depth)));
		}
		return seen.OrderBy(k => k.Value).ToList();
	}

	public string State()
	{
		SystemControl sys = SystemControl.Instance;
		if (Engine.SceneName != "RandomMap" || sys == null) return "scene: " + Engine.SceneName;
		DataManager data = DataManager.GetInstance();
		Transform p = sys.Trans_Player;
		string[] forms = { "Menu", "GameUI", "HelpUI", "GamePauseUI", "GameFailUI", "GameLevelUI", "GiftUI", "StoreUI", "QueryRevive",
			"QueryBuyDragUI", "MoneyTipForm", "MoneyTipForm_DirectBuy", "ActiveGameForm", "QueryGotoStore", "GameTip_NewGamerEnd", "GameTip_NewRecord", "Logo" };
		// Only the form names whose object is active are listed, in the order of the forms array.
		string shown = string.Join(" ", forms.Where(f => Engine.Objects.Any(o => o.name == f && o.activeInHierarchy)));
		// Index 13 (ahead) is placed before index 12 (shown), so the list of things ahead prints
		// above the list of shown forms. The heading is the yaw rounded to whole degrees.
		return string.Format(CultureInfo.InvariantCulture,
			"scene: {0}\nstate: {1}\nmetres: {2}\nrun gold: {3}\ntotal gold: {4}\nhearts: {5}\nitems: {6}\nbest distance: {7}\ngame level: {8}\nrunner: {9} heading {10:F0}{11}\nahead: {13}\nshown: {12}",
			Engine.SceneName, sys.CurrentState, sys.Statics3dIns.CurrentMeter, sys.Statics3dIns.CurrentGoldCount, data.GetTotalGoldCount(),
			p.GetComponent<Player>().BloodNum, data.GetCurrentDragCount(), data.GetMaxRecord(), data.GetGameLevel(), p.position, p.eulerAngles.y,
			p.gameObject.activeInHierarchy ? "" : " (hidden)", shown, string.Join(", ", Ahead().Select(k => k.Key + " " + k.Value.ToString("F0", CultureInfo.InvariantCulture) + " m")));
	}
}

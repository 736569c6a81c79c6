// The start: plays the host's part (what the Unity player and the phone would do). It builds the two
// scenes, loads "Loading", and runs the game at 30 frames a second of game time, taking commands on
// standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("Loading");
		var host = new Host(Console.Out);
		string line;
		while (Engine.Running && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { host.Do(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}
}

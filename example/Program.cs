// The start: does the host's part of the game. Loads level 0, then reads typed lines and runs frames of 1/30 s,
// printing after each line what changed on the screen and what the scripts and stand-in services printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game
{
	/// <summary>The buttons a scene would wire: typed name, the object holding its UIButton, the object and
	/// method it calls, and for hold buttons the method called on release.</summary>
	const string Buttons = @"
Skip SkipButton IntroCamera SkipButton
Play Play IntroCamera PlayButton
Level1 Level1 IntroCamera PlayButton
Levels Levels IntroCamera LevelsPanel
Level2 Level2 IntroCamera level2
Level3 Level3 IntroCamera level3
Share Share Share LogInCheck
Pause Pause UICamera pause
Resume Resume UICamera resume
Restart Restart UICamera restart
MainMenu MainMenu UICamera mainMenu
Next Next UICamera NextLevel
More More UICamera More
Guide Guide UICamera Guide
Yes Yes UICamera Yes
No No UICamera No
Fire Fire PlayerTank ConstantFiringRockets
TowerLeft TowerLeft CannonTower TowerMoveLeftPress TowerMoveLeftRelease
TowerRight TowerRight CannonTower TowerMoveRightPress TowerMovesRightRelease
TurnLeft TurnLeft Controls RotateLeftPressed RotateLeftReleased
TurnRight TurnRight Controls RotateRightPressed RotateRightReleased
Joystick Joystick UICamera ButtonPressed ButtonReleased";

	static readonly Dictionary<string, string[]> table = Buttons.Split ('\n', StringSplitOptions.RemoveEmptyEntries)
		.Select (l => l.Trim ().Split (' ')).ToDictionary (r => r [0]);
	static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string> ();

	public static void Main ()
	{
		Console.Write (Start ());
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine ()) != null)
			Console.Write (Do (line));
	}

	/// <summary>Starts the game as a new process would: level 0, first frame.</summary>
	public static string Start ()
	{
		Host.Reset ();
		AnimatonCamera.mainMenuButtonIsPressed = true;
		AnimatonCamera.restartButtonIsPressed = false;
		FB.IsLoggedIn = false;
		shown.Clear ();
		Host.BuildLevel = Levels.Build;
		Host.Load (0);
		Host.Step (1 / 30f);
		return Screen ();
	}

	/// <summary>Does one typed line and tells what changed.</summary>
	public static string Do (string line)
	{
		const string usage = "type: tap X Y | click NAME | hold NAME | release NAME | key Escape | wait S\n";
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length != (w.FirstOrDefault () == "tap" ? 3 : 2))
			return usage;
		string said = null;
		try {
			switch (w [0]) {
			case "tap":
				Host.Tap (float.Parse (w [1]), float.Parse (w [2]));
				break;
			case "click":
			case "hold":
			case "release":
				said = Press (w [1], w [0] == "release" ? 4 : 3);
				break;
			case "key":
				Host.Key (Enum.Parse<KeyCode> (w [1]));
				break;
			case "wait":
				Host.Run (float.Parse (w [1]));
				break;
			default:
				return usage;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException) {
			return usage;
		}
		return said ?? Screen ();
	}

	static string Press (string name, int method)
	{
		if (!table.TryGetValue (name, out var row) || row.Length <= method)
			return $"no button {name} to {(method == 4 ? "release" : "press")}\n";
		var button = GameObject.Find (row [1]);
		if (!button)
			return $"{name} is not on the screen\n";
		if (!button.GetComponent<UIButton> ().isEnabled)
			return $"{name} is disabled\n";
		GameObject.Find (row [2]).SendMessage (row [method]);
		Host.Step (1 / 30f);
		return null;
	}

	/// <summary>One line per object that appeared, changed or went away, then what was printed.</summary>
	static string Screen ()
	{
		var now = Host.Scene.Where (g => !g.transform.parent || g.transform.parent.gameObject.activeInHierarchy)
			.ToDictionary (g => g, Host.Describe).Where (d => d.Value != null).ToDictionary (d => d.Key, d => d.Value);
		var text = new StringBuilder ();
		bool newLevel = shown.Count > 0 && shown.Keys.All (g => !g);
		if (newLevel)
			text.AppendLine ($"== level {Application.loadedLevel} ==");
		foreach (var (g, line) in now)
			if (!shown.TryGetValue (g, out var old) || old != line)
				text.AppendLine ((old == null ? "+ " : "~ ") + line);
		foreach (var g in shown.Keys.Where (g => !newLevel && !now.ContainsKey (g)))
			text.AppendLine ("- " + g.name);
		foreach (var l in Host.Log)
			text.AppendLine ("> " + l);
		Host.Log.Clear ();
		shown = now;
		return text.ToString ();
	}
}

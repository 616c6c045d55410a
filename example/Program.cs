/*
 * Builds the scenes and then lets each command advance the engine by frames. wait runs frames for
 * the given seconds. click presses a shown button and runs one frame. tap and key hold input for a
 * time, release it and run one more frame. Unknown or malformed commands print a reason and skip
 * the screen print.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: loads scene 0 (the loading screen, which loads the game) and runs frames, one
// command a line from standard input, printing what the screen shows after each.
Scenes.Register();
Engine.LoadScene(0);
Engine.Frame();
Console.WriteLine(Scenes.Screen());

string line;
while((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if(words.Length == 0) {
		continue;
	}
	Console.WriteLine("> " + line);
	try {
		// Optional third word: how long tap or key holds, defaulting to one frame; "tap 120 0.5"
		// holds for 0.5 / 0.02 = 25 frames.
		float seconds = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : Engine.FrameTime;
		switch(words[0]) {
		case "wait":
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "click":
			if(!Scenes.Click(words[1])) {
				Console.WriteLine("no button " + words[1] + " on the screen");
				continue;
			}
			Engine.Frame();
			break;
		case "tap":
			// The tap's x comes from the command; y is always mid-screen.
			Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), UnityEngine.Screen.height / 2);
			Input.MouseHeld = true;
			Hold(seconds);
			Input.MouseHeld = false;
			Engine.Frame();
			break;
		case "key":
			Input.Held.Add(Input.Key(words[1]));
			Hold(seconds);
			Input.Held.Clear();
			Engine.Frame();
			break;
		default:
			Console.WriteLine("unknown command " + words[0] + ": use wait, click, tap or key");
			continue;
		}
	}
	catch(Exception e) when(e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
		Console.WriteLine("can't follow '" + line + "': " + e.Message);
		continue;
	}
	Console.WriteLine(Scenes.Screen());
}
PlayerPrefs.Save();

static void Hold(float seconds) {
	// At least one frame, so a zero or negative hold still reaches one Update before release.
	Engine.Run(Math.Max(seconds, Engine.FrameTime));
}

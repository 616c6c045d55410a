using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh scene of the example's and drives it.</summary>
static class Play {
	public static MenuManager Menu => MenuManager.Instance;
	public static VehicleController Car => VehicleController.Instance;

	/// <summary>The game scene, with PlayerPrefs cleared and then set by prefs.</summary>
	public static void NewGame(Action prefs = null) => Load(1, prefs);

	/// <summary>An empty scene, for the effect scripts.</summary>
	public static void Empty() => Load(2, null);

	static void Load(int scene, Action prefs) {
		PlayerPrefs.DeleteAll();
		prefs?.Invoke();
		Time.timeScale = 1;
		Input.Held.Clear();
		Input.MouseHeld = false;
		Advertisement.NextResult = ShowResult.Finished;
		Scenes.Register();
		Engine.Scenes[2] = () => { };
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	public static void Tap() {
		Input.MouseHeld = true;
		Engine.Frame();
		Input.MouseHeld = false;
		Engine.Frame();
	}

	/// <summary>Vehicle select, reached by a tap on the main menu.</summary>
	public static void Select(Action prefs = null) {
		NewGame(prefs);
		Tap();
	}

	/// <summary>A run just past its countdown.</summary>
	public static void Drive() {
		Select();
		Click("StartLevel");
		Engine.Run(3.6f);
	}

	public static void Click(string name) {
		Assert.True(Scenes.Click(name), name);
		Engine.Frame();
	}

	public static void Key(KeyCode key, float seconds = Engine.FrameTime) {
		Input.Held.Add(key);
		Engine.Run(seconds);
		Input.Held.Clear();
		Engine.Frame();
	}

	public static T Add<T>(GameObject go = null) where T : Component, new() => (go ?? new GameObject("Test")).AddComponent<T>();

	public static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
}

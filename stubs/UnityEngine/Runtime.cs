// Stand-in for Unity's runtime services: Time, Input and KeyCode (held keys set by the start each
// frame), Screen, Debug, PlayerPrefs (saved to PlayerPrefs.json in the working folder), Resources
// and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float time;
	}

	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, LeftArrow, RightArrow, Escape }

	public static class Input
	{
		/// <summary>What the start holds down this frame.</summary>
		public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
		public static bool MouseHeld;
		public static Vector3 mousePosition;
		private static HashSet<KeyCode> _Before = new HashSet<KeyCode>();
		private static bool _MouseBefore;

		internal static void EndFrame()
		{
			_Before = new HashSet<KeyCode>(Held);
			_MouseBefore = MouseHeld;
		}

		public static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);
		public static bool GetKey(KeyCode key) => Held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Held.Contains(key) && !_Before.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !Held.Contains(key) && _Before.Contains(key);
		public static bool GetKey(string name) => GetKey(Key(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
		public static bool GetKeyUp(string name) => GetKeyUp(Key(name));
		public static bool anyKeyDown => Held.Except(_Before).Any() || GetMouseButtonDown(0);
		/// <summary>
		/// Only the left button (0) is modelled; any other button always reads as not held here,
		/// unlike Unity, which reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && MouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && MouseHeld && !_MouseBefore;
		public static bool GetMouseButtonUp(int button) => button == 0 && !MouseHeld && _MouseBefore;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here; Unity reports the real window size.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
		public static int sleepTimeout;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class PlayerPrefs
	{
		private const string File = "PlayerPrefs.json";
		private static readonly Dictionary<string, JsonElement> _Prefs = System.IO.File.Exists(File)
			? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
			: new Dictionary<string, JsonElement>();

		public static int GetInt(string key, int defaultValue = 0) => _Prefs.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		public static string GetString(string key, string defaultValue = "") => _Prefs.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		public static void SetInt(string key, int value) => _Prefs[key] = JsonSerializer.SerializeToElement(value);
		public static void SetString(string key, string value) => _Prefs[key] = JsonSerializer.SerializeToElement(value);
		public static bool HasKey(string key) => _Prefs.ContainsKey(key);
		public static void DeleteKey(string key) => _Prefs.Remove(key);
		public static void DeleteAll() => _Prefs.Clear();
		/// <summary>
		/// Prefs reach the file only through this call; Unity also writes them to disk when the
		/// application quits.
		/// </summary>
		public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(_Prefs));
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.Resources.TryGetValue(path, out GameObject prefab) ? prefab : null;
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync(int index) => Engine._SceneLoad = new AsyncOperation { _Scene = index };
		/// <summary>
		/// Only prints the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}
}

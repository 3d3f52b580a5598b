// Stand-in for Unity's engine (UnityEngine): time, input set by the host, screen, application, saved
// preferences, logging, the enums and attributes that the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// A fixed step; in Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	// Set by the host; keys and typed text last one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		static bool wasHeld;
		public static string inputString = "";
		public static readonly HashSet<string> keysDown = new HashSet<string>();
		public static bool simulateMouseWithTouches;
		public static int touchCount => 0;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !wasHeld;
		public static bool GetKeyDown(string name) => keysDown.Contains(name);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key.ToString().ToLowerInvariant());

		internal static void EndFrame()
		{
			wasHeld = mouseHeld;
			keysDown.Clear();
			inputString = "";
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int pendingLevel = -1;
		// Set by Quit: the host's loop ends.
		public static bool quit;
		// The host builds the level asked for.
		public static Action<int> onLoadLevel;
		static string data;

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static string persistentDataPath
		{
			get => data;
			set => Directory.CreateDirectory(data = Path.GetFullPath(value));
		}

		public static void LoadLevel(int index) => pendingLevel = index;
		public static void Quit() => quit = true;
	}

	// Kept in prefs.json in the data folder, written at the end of each frame that changed it.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string file;
		static bool dirty;

		static Dictionary<string, string> Prefs
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "prefs.json");
				if (f != file)
				{
					file = f;
					prefs = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		static string Get(string key, char type) => Prefs.TryGetValue(key, out string v) && v[0] == type ? v.Substring(1) : null;

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			dirty = true;
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key) => int.Parse(Get(key, 'i') ?? "0");
		public static string GetString(string key) => Get(key, 's') ?? "";
		public static void SetInt(string key, int value) => Set(key, "i" + value);
		public static void SetString(string key, string value) => Set(key, "s" + value);
		public static void DeleteKey(string key) => dirty |= Prefs.Remove(key);

		public static void DeleteAll()
		{
			Prefs.Clear();
			dirty = true;
		}

		public static void Save()
		{
			if (dirty) File.WriteAllText(file, JsonSerializer.Serialize(prefs));
			dirty = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public class Texture : Object
	{
		public Texture(string name) => this.name = name;
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing here; Unity frees assets no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { Return, Escape }
	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXEditor, OSXPlayer, LinuxPlayer }
	public enum AudioType { WAV }

	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored; Unity adds that component along with the script.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

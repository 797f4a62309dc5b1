// Stand-in for the Unity engine, not Unity's own code: Debug, PlayerPrefs, Resources, Application,
// Screen, Gizmos and the inspector attributes, as far as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Where the game's log goes; the host prints it.
		/// </summary>
		public static TextWriter output = Console.Out;

		public static void Log(object message) { output.WriteLine(message); }

		public static void LogError(object message) { output.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// Ints and strings by key; a key stored as another type reads as the default. Save writes them
	/// to the file that the host names, read back at the next start.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string filePath;

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void SetString(string key, string value) { values[key] = value; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void Save()
		{
			if (filePath == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add((pair.Value is int ? "int" : "string") + "\t" + pair.Key + "\t" + pair.Value);
			File.WriteAllLines(filePath, lines);
		}

		/// <summary>
		/// Forgets what is held and reads the saved file, if there is one (null: keep nothing).
		/// </summary>
		public static void Load(string path)
		{
			filePath = path;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(new char[] { '\t' }, 3);
				if (parts.Length == 3)
					values[parts[1]] = parts[0] == "int" ? (object)int.Parse(parts[2]) : parts[2];
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
	}

	/// <summary>
	/// Answers what the host registered for a path.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset))
				return asset;
			Debug.LogError("Resources.Load: nothing at '" + path + "'");
			return null;
		}

		public static void UnloadUnusedAssets() { }

		public static void Add(string path, Object asset)
		{
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			assets[path] = asset;
		}

		internal static void Clear() { assets.Clear(); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		/// <summary>
		/// The program stops at the end of this frame.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quitRequested = true;
		}

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class HideInInspector : Attribute { }

	public class ExecuteInEditMode : Attribute { }
}

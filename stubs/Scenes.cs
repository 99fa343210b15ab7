// Plain stand-in for Unity's engine: scene loading, Application, Resources, TextAsset and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The load happens at the end of the current frame.
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation();
			Runtime.QueueScene(sceneBuildIndex, op);
			return op;
		}
	}
}

namespace UnityEngine
{
	/// <summary>
	/// Only progress and isDone exist here; Unity's AsyncOperation also has allowSceneActivation,
	/// priority and a completed event.
	/// </summary>
	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static string persistentDataPath => StandIn.persistentDataPath;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public static class Resources
	{
		static readonly List<(string folder, Func<string, Object> make)> s_Folders = new List<(string, Func<string, Object>)>();
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly Dictionary<Object, string> s_Paths = new Dictionary<Object, string>();

		// The path an object was loaded from (JsonUtility writes it for Object fields), or null.
		internal static string PathOf(Object o) => s_Paths.TryGetValue(o, out string path) ? path : null;

		internal static void Register(string folder, Func<string, Object> make) => s_Folders.Add((folder.TrimEnd('/'), make));

		internal static void Clear()
		{
			s_Folders.Clear();
			s_Cache.Clear();
			s_Paths.Clear();
		}

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found;
			foreach (var (folder, make) in s_Folders)
			{
				if (!path.StartsWith(folder + "/")) continue;
				if (!s_Cache.TryGetValue(path, out found))
				{
					s_Cache[path] = found = make(path);
					if (found != null) s_Paths[found] = path;
				}
				if (found is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
				return systemTypeInstance.IsInstanceOfType(found) ? found : null;
			}
			string key = path + "#" + systemTypeInstance.Name;
			if (s_Cache.TryGetValue(key, out found)) return found;
			found = s_Cache[key] = Missing(path, systemTypeInstance);
			if (found != null) s_Paths[found] = path;
			return found;
		}

		// Unregistered: text from the output's Resources folder; a blank named placeholder for other assets.
		static Object Missing(string path, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				foreach (string ext in new[] { ".json", ".txt" })
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				}
				return null;
			}
			string name = Path.GetFileName(path);
			// Unity's Resources.Load gives null for a path with no asset, but here a missing
			// GameObject comes back as a blank prefab named after the last segment of the path.
			if (type == typeof(GameObject)) return StandIn.Asset(name);
			if (typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
			// Likewise, any other concrete type that is not a component gets a fresh blank
			// instance with that name, where Unity would give null.
			Object blank = (Object)Activator.CreateInstance(type, true);
			blank.name = name;
			return blank;
		}
	}

	// Saved as <persistentDataPath>/playerprefs.json on Save; loaded when first used and when the path changes.
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static Store s_Store;
		static string s_Dir;
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		static string FilePath => Path.Combine(s_Dir, "playerprefs.json");

		static Store Data
		{
			get
			{
				string dir = StandIn.persistentDataPath;
				if (s_Store != null && s_Dir == dir) return s_Store;
				s_Dir = dir;
				s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), s_Options) : new Store();
				return s_Store;
			}
		}

		internal static void Forget() => s_Store = null;

		static void Remove(string key)
		{
			Data.ints.Remove(key);
			Data.floats.Remove(key);
			Data.strings.Remove(key);
		}

		public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; }
		public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; }
		public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; }

		public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

		public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
		public static void DeleteKey(string key) => Remove(key);

		public static void Save()
		{
			Store data = Data;
			Directory.CreateDirectory(s_Dir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(data, s_Options));
		}
	}
}

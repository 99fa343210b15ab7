// Plain stand-in for Unity's engine: the host API that drives it (scenes, prefabs, resources, frames, input).
using System;
using System.IO;

namespace UnityEngine
{
	public static partial class StandIn
	{
		// The host's fixed frame time; Time.deltaTime is this.
		public static float frameTime = 1f / 30f;

		// EventSystem.current.IsPointerOverGameObject's answer.
		public static bool pointerOverUI;

		// Screen.dpi (0: unknown, as on devices that do not tell).
		public static float screenDpi;

		static string s_DataPath;

		// Application.persistentDataPath; changing it makes PlayerPrefs reload from the new folder.
		public static string persistentDataPath
		{
			get
			{
				return s_DataPath ??= Environment.GetEnvironmentVariable("GAME_DATA_PATH") is string env && env.Length > 0
					? env : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "endless-runner");
			}
			set { s_DataPath = value; }
		}

		public static void RegisterScene(int index, Action build) => Runtime.scenes[index] = build;

		// Loads at once: the scene's objects (not those kept by DontDestroyOnLoad) are destroyed, then the builder runs inside Build.
		public static void LoadScene(int index) => Runtime.LoadScene(index);

		// Objects created while build runs get no messages; afterwards every new active one gets Awake then OnEnable.
		public static void Build(Action build) => Runtime.Build(build);

		// A prefab: active, outside the scene, never sent messages; Instantiate makes a live scene copy.
		public static GameObject Asset(string name, GameObject parent = null)
		{
			GameObject go = new GameObject(name, false, true);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}

		// Resources.Load of a path under folder returns make(path), made once.
		public static void RegisterResources(string folder, Func<string, Object> make) => Resources.Register(folder, make);

		public static void Frame() => Runtime.Frame();

		// Frames until that much game time has passed.
		public static void Run(float seconds)
		{
			double end = Runtime.time + seconds - 1e-6;
			while (Runtime.time < end) Runtime.Frame();
		}

		// Input for the next frame only.
		public static void SetAxis(string axis, float value) => Input.SetAxis(axis, value);
		public static void PressButton(string name) => Input.PressButton(name);
		public static void AddTouch(TouchPhase phase, Vector2 position) => Input.AddTouch(phase, position);

		// For tests: every object destroyed (kept ones too), scenes, resources, time and input cleared.
		public static void Reset()
		{
			Runtime.Reset();
			Resources.Clear();
			PlayerPrefs.Forget();
			Social.Active = null;
			frameTime = 1f / 30f;
			pointerOverUI = false;
			screenDpi = 0f;
		}
	}
}

// Plain stand-in for Unity's engine: the scene registry, lifecycle messages, the frame loop, Time, Input, Touch and Screen.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The messages a MonoBehaviour type answers (found once per type; private methods too).
	internal sealed class Messages
	{
		public MethodInfo Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, LateUpdate, OnDestroy;
		public MethodInfo OnTriggerEnter, OnTriggerExit, OnCollisionEnter;

		static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Named = new Dictionary<(Type, string), MethodInfo>();

		public static Messages Of(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			if (s_Cache.TryGetValue(t, out Messages m)) return m;
			m = new Messages
			{
				Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), OnDisable = Find(t, "OnDisable"),
				Start = Find(t, "Start"), Update = Find(t, "Update"), FixedUpdate = Find(t, "FixedUpdate"),
				LateUpdate = Find(t, "LateUpdate"), OnDestroy = Find(t, "OnDestroy"),
				OnTriggerEnter = Find(t, "OnTriggerEnter", 1), OnTriggerExit = Find(t, "OnTriggerExit", 1),
				OnCollisionEnter = Find(t, "OnCollisionEnter", 1),
			};
			s_Cache[t] = m;
			return m;
		}

		// The most derived instance method of that name with no parameter (or one, when allowed).
		public static MethodInfo Find(Type t, string name, int maxParams = 0)
		{
			for (; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= maxParams) return mi;
			return null;
		}

		public static MethodInfo Named(Type t, string name)
		{
			if (!s_Named.TryGetValue((t, name), out MethodInfo mi))
				s_Named[(t, name)] = mi = Find(t, name);
			return mi;
		}
	}

	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>(); // scene objects, in creation order
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>(); // awake, enabled and active
		static MonoBehaviour[] s_Snapshot = new MonoBehaviour[256];
		static readonly List<(Object obj, double due)> s_Destroy = new List<(Object, double)>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();

		internal static int building;
		internal static double time, levelTime, fixedTime;
		internal static float deltaTime;
		internal static bool inFixed;
		static int s_PendingScene = -1;
		static AsyncOperation s_PendingOp;

		sealed class Invocation
		{
			public MonoBehaviour mb;
			public string name;
			public double due;
			public float rate;
			public bool done;
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m, object arg = null)
		{
			if (m == null) return;
			try
			{
				// Lifecycle messages take nothing; physics messages may take their argument or not.
				m.Invoke(mb, arg == null || m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				// Unity logs a script's exception and goes on.
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// Brings go's hierarchy to its due state: Awake/OnEnable when active, OnDisable when not.
		internal static void Sync(GameObject go)
		{
			if (building > 0 || go.m_IsAsset || go.m_Destroyed) return;
			if (go.activeInHierarchy) Activate(go);
			else Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			List<Component> comps = go.m_Components;
			for (int i = 0; i < comps.Count; i++)
			{
				if (!go.activeInHierarchy || go.m_Destroyed) return; // an earlier Awake turned it off
				if (comps[i] is MonoBehaviour mb) Wake(mb);
			}
			List<Transform> children = go.m_Transform.m_Children;
			for (int i = 0; i < children.Count; i++)
				if (children[i].m_GameObject.activeInHierarchy) Activate(children[i].m_GameObject);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, Messages.Of(mb).Awake);
			}
			if (!mb.m_Live && !mb.m_Destroyed && mb.enabled && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_Live = true;
				s_Live.Add(mb);
				Call(mb, Messages.Of(mb).OnEnable);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_Live) Sleep(mb);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Deactivate(child.m_GameObject);
		}

		static void Sleep(MonoBehaviour mb)
		{
			mb.m_Live = false;
			s_Live.Remove(mb);
			Call(mb, Messages.Of(mb).OnDisable);
		}

		internal static void Added(MonoBehaviour mb)
		{
			if (building == 0 && !mb.m_GameObject.m_IsAsset && mb.m_GameObject.activeInHierarchy) Wake(mb);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			if (building > 0 || go == null || go.m_IsAsset || mb.m_Destroyed) return;
			if (mb.enabled && go.activeInHierarchy) Wake(mb);
			else if (!mb.enabled && mb.m_Live) Sleep(mb);
		}

		// A scene object parented under an asset leaves the scene.
		internal static void MakeAsset(GameObject go)
		{
			objects.Remove(go);
			go.m_IsAsset = true;
			foreach (Component c in go.m_Components)
				if (c is MonoBehaviour mb && mb.m_Live) { mb.m_Live = false; s_Live.Remove(mb); }
			foreach (Transform child in go.m_Transform.m_Children)
				MakeAsset(child.m_GameObject);
		}

		internal static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			foreach (GameObject go in objects.ToArray())
				if (go.m_Transform.m_Parent == null) Sync(go);
			// Objects destroyed while waking (duplicate singletons) are gone before the first frame, as after a scene load.
			FlushDestroys();
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null) s_Destroy.Add((obj, time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			// A Transform falls through every branch and stays, whereas Unity logs an error when
			// asked to destroy a Transform.
			if (obj is GameObject go)
			{
				Deactivate(go);
				SendDestroy(go);
				Transform p = go.m_Transform.m_Parent;
				if (p != null) { p.m_Children.Remove(go.m_Transform); go.m_Transform.m_Parent = null; }
				MarkDestroyed(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.m_Live) Sleep(mb);
					if (mb.m_Awoken) Call(mb, Messages.Of(mb).OnDestroy);
				}
				c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else if (!(obj is Component)) obj.m_Destroyed = true;
		}

		static void SendDestroy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, Messages.Of(mb).OnDestroy);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				SendDestroy(child.m_GameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			foreach (Transform child in go.m_Transform.m_Children) MarkDestroyed(child.m_GameObject);
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
		{
			s_Invokes.Add(new Invocation { mb = mb, name = name, due = time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (Invocation inv in s_Invokes)
				if (inv.mb == mb && (name == null || inv.name == name)) inv.done = true;
			s_Invokes.RemoveAll(inv => inv.done);
		}

		// Invokes run on the game clock until cancelled or the behaviour is destroyed (disabling does not stop them).
		static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				while (!inv.done && inv.due <= time + 1e-6)
				{
					if (inv.mb.m_Destroyed) { inv.done = true; break; }
					if (inv.rate < 0f) inv.done = true;
					else inv.due += inv.rate > 0f ? inv.rate : StandIn.frameTime;
					// A name with no parameterless method is skipped silently here, whereas Unity
					// logs an error when it cannot find the method to invoke.
					Call(inv.mb, Messages.Named(inv.mb.GetType(), inv.name));
				}
			}
			s_Invokes.RemoveAll(inv => inv.done);
		}

		static int TakeSnapshot()
		{
			int n = s_Live.Count;
			if (s_Snapshot.Length < n) s_Snapshot = new MonoBehaviour[n * 2];
			s_Live.CopyTo(s_Snapshot);
			return n;
		}

		static void RunStarts()
		{
			int n = TakeSnapshot();
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = s_Snapshot[i];
				if (!mb.m_Live || mb.m_Started) continue;
				mb.m_Started = true;
				Call(mb, Messages.Of(mb).Start);
			}
		}

		static void Each(Func<Messages, MethodInfo> message)
		{
			int n = TakeSnapshot();
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = s_Snapshot[i];
				if (mb.m_Live && mb.m_Started) Call(mb, message(Messages.Of(mb)));
			}
			Array.Clear(s_Snapshot, 0, n);
		}

		internal static void Frame()
		{
			deltaTime = StandIn.frameTime;
			time += deltaTime;
			levelTime += deltaTime;
			RunStarts();
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				inFixed = true;
				Each(m => m.FixedUpdate);
				Physics.Step(Time.fixedDeltaTime);
				inFixed = false;
			}
			RunStarts();
			Each(m => m.Update);
			RunInvokes();
			Each(m => m.LateUpdate);
			EndOfFrame();
			Input.Clear();
		}

		static void FlushDestroys()
		{
			for (int guard = 0; guard < 10 && s_Destroy.Exists(d => d.due <= time + 1e-6); guard++)
			{
				var due = s_Destroy.FindAll(d => d.due <= time + 1e-6);
				s_Destroy.RemoveAll(d => d.due <= time + 1e-6);
				foreach (var d in due) DestroyNow(d.obj);
			}
			objects.RemoveAll(go => go.m_Destroyed);
		}

		static void EndOfFrame()
		{
			FlushDestroys();
			if (s_PendingScene >= 0)
			{
				int index = s_PendingScene;
				AsyncOperation op = s_PendingOp;
				s_PendingScene = -1;
				s_PendingOp = null;
				LoadScene(index);
				if (op != null) { op.progress = 1f; op.isDone = true; }
			}
		}

		internal static void QueueScene(int index, AsyncOperation op)
		{
			// An unregistered index throws here, whereas Unity's SceneManager logs an error
			// instead and loads nothing.
			if (!scenes.ContainsKey(index)) throw new ArgumentException("No scene registered at index " + index);
			s_PendingScene = index;
			s_PendingOp = op;
		}

		internal static void LoadScene(int index)
		{
			if (!scenes.TryGetValue(index, out Action build)) throw new ArgumentException("No scene registered at index " + index);
			foreach (GameObject go in objects.ToArray())
				if (go.m_Transform.m_Parent == null && !go.m_Keep) DestroyNow(go);
			objects.RemoveAll(go => go.m_Destroyed);
			levelTime = 0;
			Build(build);
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.m_Transform.m_Parent == null) DestroyNow(go);
			objects.Clear();
			s_Live.Clear();
			s_Destroy.Clear();
			s_Invokes.Clear();
			scenes.Clear();
			s_PendingScene = -1;
			s_PendingOp = null;
			building = 0;
			time = levelTime = fixedTime = 0;
			deltaTime = 0f;
			Time.fixedDeltaTime = 0.02f;
			Input.Clear();
			Physics.Reset();
		}
	}

	public static class Time
	{
		// Inside FixedUpdate (and physics messages) deltaTime is the fixed step.
		public static float deltaTime => Runtime.inFixed ? fixedDeltaTime : Runtime.deltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Unity's Time.time gives the fixed time inside FixedUpdate, whereas here it is always the
		/// frame clock, so several fixed steps in one frame all see the same value.
		/// </summary>
		public static float time => (float)Runtime.time;
		public static float timeSinceLevelLoad => (float)Runtime.levelTime;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Fed by the host (StandIn) for one frame at a time.
	public static class Input
	{
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static readonly HashSet<string> s_Buttons = new HashSet<string>();
		static readonly List<Touch> s_Touches = new List<Touch>();

		/// <summary>
		/// An axis or button that was not fed reads 0 or false here, whereas Unity throws
		/// ArgumentException for a name that is not set up in the Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetButtonDown(string buttonName) => s_Buttons.Contains(buttonName);
		public static int touchCount => s_Touches.Count;
		public static Touch[] touches => s_Touches.ToArray();
		public static Touch GetTouch(int index) => s_Touches[index];

		internal static void SetAxis(string axis, float value) => s_Axes[axis] = value;
		internal static void PressButton(string name) => s_Buttons.Add(name);
		/// <summary>
		/// fingerId is the touch's index within this frame, whereas Unity keeps one id per finger
		/// from Began to Ended.
		/// </summary>
		internal static void AddTouch(TouchPhase phase, Vector2 position) => s_Touches.Add(new Touch { fingerId = s_Touches.Count, position = position, phase = phase });

		internal static void Clear()
		{
			s_Axes.Clear();
			s_Buttons.Clear();
			s_Touches.Clear();
		}
	}

	public static class Screen
	{
		public static float dpi => StandIn.screenDpi;
	}
}

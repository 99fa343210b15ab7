// Plain stand-in for Unity's engine: animation, particles, renderers, materials, sprites and the canvas. They keep state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Records what the scripts tell it (no states run); the recorded parameters are readable for tests.
	// The records are not copied by Instantiate: a copy starts with fresh parameters, as in Unity.
	public class Animator : Behaviour
	{
		public float speed = 1f;

		[NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] readonly HashSet<string> pendingTriggers = new HashSet<string>();
		[NonSerialized] readonly List<string> triggers = new List<string>();
		[NonSerialized] readonly List<string> states = new List<string>();

		public void SetTrigger(string name) { pendingTriggers.Add(name); triggers.Add(name); }
		public void ResetTrigger(string name) { pendingTriggers.Remove(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { states.Add(stateName); }

		// Stand-in records: every SetTrigger and Play in order; whether a trigger is set and not reset.
		public IReadOnlyList<string> triggerHistory => triggers;
		public IReadOnlyList<string> playedStates => states;
		public string lastTrigger => triggers.Count > 0 ? triggers[triggers.Count - 1] : null;
		public bool IsTriggerSet(string name) => pendingTriggers.Contains(name);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() { name = "Material"; }
		public Material(Material source)
		{
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
	}

	public class Renderer : Component
	{
		Material[] m_Materials = { new Material() };
		[NonSerialized] bool m_Instanced;

		// As in Unity, materials first gives this renderer its own copies (a copy made by Instantiate too).
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					m_Materials = Array.ConvertAll(m_Materials, m => new Material(m));
					m_Instanced = true;
				}
				return m_Materials;
			}
			set { m_Materials = value; m_Instanced = true; }
		}

		public Material material { get { return materials[0]; } set { materials = new[] { value }; } }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Sprite : Object { }

	public class Canvas : Behaviour { }
}

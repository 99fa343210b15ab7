// Plain stand-in for Unity's engine: GameObject (name, tag, layer, active state, components).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true;
		internal bool m_IsAsset; // a prefab: outside the scene, gets no messages
		internal bool m_Keep;    // DontDestroyOnLoad (on a root)

		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for others.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Type.EmptyTypes) { }

		public GameObject(string name, params Type[] components)
			: this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, false)
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		// Made bare: a Transform (or RectTransform) only; registered in the scene unless an asset.
		internal GameObject(string name, bool rect, bool asset)
		{
			m_Name = name;
			m_IsAsset = asset;
			m_Transform = rect ? new RectTransform() : new Transform();
			Attach(m_Transform);
			if (!asset) Runtime.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public GameObject gameObject => this;
		public Transform transform => m_Transform;

		public bool activeSelf => m_Active;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_Active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) Runtime.Sync(this);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			// A RectTransform replaces the Transform, as Unity does.
			if (componentType == typeof(RectTransform))
			{
				if (m_Transform is RectTransform) return m_Transform;
				Transform old = m_Transform;
				RectTransform rt = new RectTransform();
				old.CopyTo(rt);
				rt.m_Parent = old.m_Parent;
				if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
				foreach (Transform child in old.m_Children) { child.m_Parent = rt; rt.m_Children.Add(child); }
				old.m_Children.Clear();
				m_Components[0] = rt;
				rt.m_GameObject = this;
				m_Transform = rt;
				return rt;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			if (c is MonoBehaviour) JsonUtility.FillNulls(c);
			Attach(c);
			if (c is MonoBehaviour mb) Runtime.Added(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		// Depth first, this object first; inactive objects only when asked.
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in m_Transform.m_Children)
			{
				T found = child.m_GameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components)
				if (c is T t) found.Add(t);
			foreach (Transform child in m_Transform.m_Children)
				child.m_GameObject.Collect(found, includeInactive);
		}

		/// <summary>
		/// Walks up through inactive objects too, whereas Unity's GetComponentInParent skips
		/// components on inactive objects unless includeInactive is passed.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				T found = t.m_GameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}
	}
}

// Plain stand-in for Unity's engine: Component, Behaviour, MonoBehaviour (Invoke on the game clock) and Camera.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.m_Transform;

		public string tag
		{
			get { return m_GameObject.tag; }
			// Any string is stored here; Unity throws when the tag is not defined in its tag
			// manager.
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		// Toggling sends OnEnable/OnDisable while the object is active.
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb) Runtime.EnabledChanged(mb);
			}
		}

		public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		// Lifecycle state (never copied by Instantiate).
		[NonSerialized] internal bool m_Awoken, m_Live, m_Started;

		public void Invoke(string methodName, float time) => Runtime.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Runtime.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Runtime.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Runtime.CancelInvoke(this, methodName);
	}

	public class Camera : Behaviour
	{
		// The first active scene object tagged MainCamera that has a Camera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.objects)
				{
					if (go.m_Destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}
	}
}

// Plain stand-in for Unity's engine: plain physics (rigidbodies, axis-aligned box colliders, overlap messages, resting on solid colliders).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1f;
		public RigidbodyConstraints constraints { get; set; }

		// Forces and MovePosition take effect at the next physics step, as in Unity.
		internal Vector3 m_Push, m_Target;
		internal bool m_Moving;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void MovePosition(Vector3 position)
		{
			m_Target = position;
			m_Moving = true;
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: m_Push += force * (dt / mass); break;
				case ForceMode.Acceleration: m_Push += force * dt; break;
				case ForceMode.Impulse: m_Push += force / mass; break;
				default: m_Push += force; break;
			}
		}

		internal void Integrate(float dt)
		{
			if (isKinematic)
			{
				if (m_Moving) position = m_Target;
			}
			else
			{
				Vector3 v = velocity + m_Push;
				if (useGravity) v += Physics.gravity * dt;
				if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
				if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
				if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
				velocity = v;
				position = (m_Moving ? m_Target : position) + v * dt;
			}
			m_Push = Vector3.zero;
			m_Moving = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		// The world box of this step.
		[NonSerialized] internal Vector3 m_Min, m_Max;
		[NonSerialized] internal Rigidbody m_Body;
		[NonSerialized] internal int m_Step;

		internal virtual void ComputeBox()
		{
			m_Min = m_Max = transform.position;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// Axis aligned: rotations are ignored for the size.
		internal override void ComputeBox()
		{
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
			Vector3 h = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) * 0.5f;
			m_Min = c - h;
			m_Max = c + h;
		}
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }

		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
	}

	public struct LayerMask
	{
		// Unity's built-in layers plus the game's.
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Player" };

		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_Names, layerName);
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		const float Gap = 1e-3f;  // boxes this close count as touching
		const float StepUp = 0.1f;   // how far below a top a falling body may sink and still be put on it

		static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
		static Dictionary<long, (Collider a, Collider b)> s_Contacts = new Dictionary<long, (Collider, Collider)>();
		static Dictionary<long, (Collider a, Collider b)> s_Next = new Dictionary<long, (Collider, Collider)>();
		static readonly List<(Collider a, Collider b, bool enter)> s_Events = new List<(Collider, Collider, bool)>();
		static int s_Step;

		internal static void Reset()
		{
			s_Contacts.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		static bool Overlap(Collider a, Collider b) =>
			a.m_Min.x <= b.m_Max.x + Gap && b.m_Min.x <= a.m_Max.x + Gap &&
			a.m_Min.y <= b.m_Max.y + Gap && b.m_Min.y <= a.m_Max.y + Gap &&
			a.m_Min.z <= b.m_Max.z + Gap && b.m_Min.z <= a.m_Max.z + Gap;

		static long Key(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		// One fixed step, after the scripts' FixedUpdate.
		internal static void Step(float dt)
		{
			s_Step++;
			s_Colliders.Clear();
			s_Bodies.Clear();
			foreach (GameObject go in Runtime.objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					if (c is Rigidbody rb) s_Bodies.Add(rb);
					else if (c is Collider col && col.enabled) s_Colliders.Add(col);
				}
			}
			foreach (Rigidbody rb in s_Bodies) rb.Integrate(dt);
			foreach (Collider col in s_Colliders)
			{
				col.m_Body = col.attachedRigidbody;
				col.m_Step = s_Step;
				col.ComputeBox();
			}
			// Only a downward landing on a top is resolved here, whereas Unity's solver also
			// separates bodies that overlap sideways or from below.
			Rest(dt);

			s_Next.Clear();
			s_Events.Clear();
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				Collider a = s_Colliders[i];
				if (a.m_Body == null) continue;
				for (int j = 0; j < s_Colliders.Count; j++)
				{
					Collider b = s_Colliders[j];
					if (j == i || b.m_Body == a.m_Body || (b.m_Body != null && j < i) || !Overlap(a, b)) continue;
					long key = Key(a, b);
					s_Next[key] = (a, b);
					if (!s_Contacts.ContainsKey(key)) s_Events.Add((a, b, true));
				}
			}
			// Pairs that came apart; a collider switched off or gone just drops its pairs.
			foreach (var pair in s_Contacts)
				if (!s_Next.ContainsKey(pair.Key) && pair.Value.a.m_Step == s_Step && pair.Value.b.m_Step == s_Step)
					s_Events.Add((pair.Value.a, pair.Value.b, false));
			(s_Contacts, s_Next) = (s_Next, s_Contacts);

			foreach (var (a, b, enter) in s_Events)
			{
				// Solid pairs send only OnCollisionEnter here, whereas Unity also sends
				// OnCollisionStay and OnCollisionExit, and OnTriggerStay while triggers overlap.
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, enter ? s_TriggerEnter : s_TriggerExit, b);
					Send(b, enter ? s_TriggerEnter : s_TriggerExit, a);
				}
				else if (enter)
				{
					// This is also sent for a kinematic body, whereas in Unity a kinematic body
					// touching a static or kinematic collider gets no collision message.
					Send(a, s_CollisionEnter, new Collision(b));
					Send(b, s_CollisionEnter, new Collision(a));
				}
			}
		}

		// A falling or resting body on a solid collider without a moving body is put on top of it and stops falling.
		static void Rest(float dt)
		{
			foreach (Collider a in s_Colliders)
			{
				Rigidbody body = a.m_Body;
				if (body == null || body.isKinematic || a.isTrigger) continue;
				foreach (Collider b in s_Colliders)
				{
					if (b.isTrigger || b.m_Body == body || (b.m_Body != null && !b.m_Body.isKinematic)) continue;
					Vector3 v = body.velocity;
					if (v.y > 0f || !Overlap(a, b)) continue;
					float sink = b.m_Max.y - a.m_Min.y;
					if (sink <= 0f || sink > -v.y * dt + StepUp) continue;
					body.position += new Vector3(0f, sink, 0f);
					body.velocity = new Vector3(v.x, 0f, v.z);
					foreach (Collider c in s_Colliders)
						if (c.m_Body == body) { c.m_Min.y += sink; c.m_Max.y += sink; }
				}
			}
		}

		// To the collider's object, and to its body's object when that is another one.
		static readonly Func<Messages, MethodInfo> s_TriggerEnter = m => m.OnTriggerEnter, s_TriggerExit = m => m.OnTriggerExit, s_CollisionEnter = m => m.OnCollisionEnter;

		static void Send(Collider self, Func<Messages, MethodInfo> message, object arg)
		{
			SendTo(self.gameObject, message, arg);
			if (self.m_Body != null && self.m_Body.gameObject != self.gameObject) SendTo(self.m_Body.gameObject, message, arg);
		}

		// Also to disabled behaviours, as Unity does (the object is active).
		static void SendTo(GameObject go, Func<Messages, MethodInfo> message, object arg)
		{
			if (go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Runtime.Call(mb, message(Messages.Of(mb)), arg);
		}
	}
}

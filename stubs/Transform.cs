// Plain stand-in for Unity's engine: Transform and RectTransform (hierarchy, local and world placement).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal virtual void CopyTo(Transform other)
		{
			other.m_LocalPosition = m_LocalPosition;
			other.m_LocalRotation = m_LocalRotation;
			other.m_LocalScale = m_LocalScale;
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = m_GameObject.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (p != null && p.m_GameObject.m_IsAsset && !m_GameObject.m_IsAsset) Runtime.MakeAsset(m_GameObject);
			else if (wasActive != m_GameObject.activeInHierarchy) Runtime.Sync(m_GameObject);
		}

		static float Div(float a, float b) => b == 0f ? a : a / b;
		static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Inverse(m_Parent.rotation) * value; }
		}

		// The product of the scales up the hierarchy (rotations ignored).
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

		public Vector3 TransformPoint(Vector3 position) => this.position + rotation * Vector3.Scale(lossyScale, position);

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = Inverse(rotation) * (position - this.position), s = lossyScale;
			return new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
		}
	}

	public class RectTransform : Transform
	{
		Vector2 m_SizeDelta = new Vector2(100f, 100f);

		internal override void CopyTo(Transform other)
		{
			base.CopyTo(other);
			if (other is RectTransform rt) rt.m_SizeDelta = m_SizeDelta;
		}

		// Anchors and pivot are taken as centred: the anchored position is the local position.
		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		// Bottom-left, top-left, top-right, bottom-right, in world space.
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			// Rotation is ignored here: the corners stay axis-aligned around the position, each
			// half size multiplied by the world scale, where Unity turns them with the transform.
			// A 100 by 100 rect at (0, 0) with scale 1 gives x and y of ±50.
			Vector3 c = position, s = lossyScale;
			float hx = m_SizeDelta.x / 2f * s.x, hy = m_SizeDelta.y / 2f * s.y;
			fourCornersArray[0] = new Vector3(c.x - hx, c.y - hy, c.z);
			fourCornersArray[1] = new Vector3(c.x - hx, c.y + hy, c.z);
			fourCornersArray[2] = new Vector3(c.x + hx, c.y + hy, c.z);
			fourCornersArray[3] = new Vector3(c.x + hx, c.y - hy, c.z);
		}
	}
}

// Stand-in for the Unity engine (UnityEngine 4.x): Transform, the object hierarchy with local position,
// rotation and scale. World values compose parent by parent: world = parent.TransformPoint(local), where
// TransformPoint(p) = localPosition + localRotation * (localScale * p), then the parent's, up to the root.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition = Vector3.zero;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		/// <summary>The product of the local scales up to the root (exact without rotated non-uniform scales).</summary>
		public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Setting keeps the world position, rotation and scale (as Unity's parent setter); objects that move
		/// between an active and an inactive parent get OnEnable/OnDisable.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(value, m_parent)) return;
				for (Transform t = value; t != null; t = t.m_parent)
					if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make '" + name + "' a child of itself."); return; }
				Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				World.RefreshTree(m_gameObject);
			}
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_parent != null) t = t.m_parent;
				return t;
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			return InvScale(Quaternion.Inverse(m_localRotation) * (v - m_localPosition));
		}
		/// <summary>World vector to local: inverse rotation and scale (no translation).</summary>
		internal Vector3 InverseTransformVector(Vector3 v)
		{
			Vector3 w = m_parent == null ? v : m_parent.InverseTransformVector(v);
			return InvScale(Quaternion.Inverse(m_localRotation) * w);
		}
		Vector3 InvScale(Vector3 v) { return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z)); }

		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		/// <summary>The descendant at a relative path of child names ("a/b"); inactive children are found too.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (!c.m_destroyed && c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		/// <summary>Unity 4's older name of Find.</summary>
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>Enumerates the direct children (a copy, so children may be changed while iterating).</summary>
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		public void LookAt(Transform target) { LookAt(target.position); }
		/// <summary>Turns forward (+z) towards the point, keeping up as close to world up as possible.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		/// <summary>Self: about the object's own axes; World: about the world axes.</summary>
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) m_localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}
		/// <summary>About the axis in the object's own space.</summary>
		public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }

		/// <summary>Self: along the object's own axes (rotation, not scale); World: along world axes.</summary>
		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World) position = position + translation;
			else position = position + rotation * translation;
		}
	}

	public enum Space { World = 0, Self = 1 }
}

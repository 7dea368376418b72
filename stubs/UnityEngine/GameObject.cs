// Stand-in for the Unity engine (UnityEngine 4.x): GameObject, a named holder of components (Transform
// first) with active state, layer and tag; AddComponent (by type, generic, or class name), GetComponent(s),
// SetActive, Find, SendMessage/SendMessageUpwards/BroadcastMessage, CreatePrimitive.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_persistent;   // DontDestroyOnLoad (on a root)
		internal bool m_asset;        // a prefab root: outside the scene (no lifecycle, not found)
		string m_tag = "Untagged";

		/// <summary>A new active object at the scene root (Awake/OnEnable of components run as they are added).</summary>
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			World.allObjects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf) return false;
				return true;
			}
		}
		/// <summary>True when the object's tree is in the scene (not a prefab asset, not destroyed).</summary>
		internal bool InScene { get { return !m_destroyed && !m_transform.root.gameObject.m_asset; } }

		/// <summary>Activates/deactivates the object; components of objects that become active get Awake (first time)
		/// and OnEnable, those that become inactive get OnDisable and lose their coroutines.</summary>
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			World.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
				throw new ArgumentException("AddComponent: " + componentType + " is not a component type");
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			World.Refresh(c);
			return c;
		}
		/// <summary>Adds the component class with this name (searched in every loaded assembly); null (and an error
		/// message) when no component class has that name.</summary>
		public Component AddComponent(string className)
		{
			Type t = World.FindComponentType(className);
			if (t == null)
			{
				Debug.LogError("Can't add component because class '" + className + "' doesn't exist!");
				return null;
			}
			return AddComponent(t);
		}

		/// <summary>The first component of the type, or null.</summary>
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		/// <summary>Depth first over this object and its children; only objects active in the hierarchy (as Unity 4).</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>Depth first over this object and its children; inactive objects only when includeInactive.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
		{
			if (go.m_destroyed || (!includeInactive && !go.activeInHierarchy)) return;
			foreach (Component c in go.m_components)
				if (!c.m_destroyed && c is T) list.Add((T)c);
			foreach (Transform child in go.m_transform.m_children.ToArray())
				Collect(child.m_gameObject, includeInactive, list);
		}

		// Messages: every component with a method of that name (any visibility, on its class or a base class) gets it.
		public void SendMessage(string methodName) { World.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, 0); }
		public void SendMessage(string methodName, SendMessageOptions options) { World.Send(this, methodName, null, false, options, 0); }
		public void SendMessage(string methodName, object value) { World.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, 0); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { World.Send(this, methodName, value, true, options, 0); }
		/// <summary>To this object, then its parent, and so on up to the root.</summary>
		public void SendMessageUpwards(string methodName, object value) { World.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, 1); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { World.Send(this, methodName, value, true, options, 1); }
		/// <summary>To this object and all its (active) children.</summary>
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { World.Send(this, methodName, value, true, options, 2); }

		/// <summary>The active scene object with this name; a name with '/' is a path of names ("/a/b" starts at a root).</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			List<string> segs = new List<string>();
			foreach (string p in parts) if (p.Length > 0) segs.Add(p);
			if (segs.Count == 0) return null;
			foreach (GameObject go in World.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != segs[segs.Count - 1]) continue;
				Transform t = go.m_transform;
				bool ok = true;
				for (int i = segs.Count - 2; i >= 0 && ok; i--)
				{
					t = t.m_parent;
					ok = t != null && t.m_gameObject.name == segs[i];
				}
				if (ok && rooted && t.m_parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}

		/// <summary>A new object named after the primitive with a MeshRenderer (new material) and a BoxCollider of unit size
		/// (the stand-in's only collider shape).</summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>().material = new Material(type.ToString());
			go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public enum PrimitiveType { Sphere = 0 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}

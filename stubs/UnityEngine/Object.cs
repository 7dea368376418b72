// Stand-in for the Unity engine (UnityEngine 4.x): Object (destroyed objects compare equal to null,
// Instantiate as a deep copy, Destroy at the end of the frame), Component, Behaviour, MonoBehaviour
// (Invoke, coroutines, print), and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		string m_name = "";
		internal bool m_destroyed;
		internal bool m_destroyPending;
		int m_id = nextId++;

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }
		public string name { get { return GetName(); } set { SetName(value); } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return m_id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		/// <summary>True while the object exists and is not destroyed.</summary>
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		/// <summary>Unity's comparison: a destroyed object equals null.</summary>
		public static bool operator ==(Object x, Object y)
		{
			if (ReferenceEquals(y, null)) return IsNull(x);
			if (ReferenceEquals(x, null)) return IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		/// <summary>Destroys the object at the end of the current frame (a GameObject with its children and components).</summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.m_destroyPending) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			obj.m_destroyPending = true;
			World.destroyQueue.Add(obj);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			World.DestroyNow(obj);
		}
		/// <summary>The root of the target's object tree survives Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.m_persistent = true;
		}

		/// <summary>A copy of original (a GameObject with its whole tree and components, or the tree holding a component),
		/// put in the scene at the root, named with "(Clone)".</summary>
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			return World.Instantiate(original, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			return World.Instantiate(original, position, rotation);
		}
		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }
		internal void ResetIdentity() { m_id = nextId++; m_destroyed = false; m_destroyPending = false; }

		/// <summary>The first object of the type on an active object of the scene, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>All objects of the type (GameObjects or components) on active objects of the scene; the array's element type is type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in World.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }
		internal override void SetName(string value) { if (m_gameObject != null) m_gameObject.name = value; else base.SetName(value); }

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject != null ? m_gameObject.transform : null; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value) { m_gameObject.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessageUpwards(methodName, value, options); }

		// Lifecycle state kept by the engine (see World).
		internal bool m_awakeCalled, m_enableCalled, m_startCalled;
		internal virtual bool IsEnabledFlag { get { return true; } }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		internal override bool IsEnabledFlag { get { return m_enabled; } }
		/// <summary>Enabled behaviours get Update etc.; switching calls OnEnable/OnDisable while the object is active.</summary>
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (m_gameObject != null) World.Refresh(this);
			}
		}
	}

	/// <summary>Returned by StartCoroutine; yielding it waits for that coroutine to end.</summary>
	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal bool done;
		internal object waitFor;      // what the current step waits for
		internal int resumeFrame;     // earliest frame to resume on
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> m_coroutines = new List<Coroutine>();

		/// <summary>Runs routine at once up to its first yield; it resumes each frame after Update (yield null or any
		/// value), or after a nested routine (an IEnumerator or a Coroutine). Stops when the object is deactivated or
		/// destroyed; refused (null and an error) on an inactive object.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (m_gameObject == null || !m_gameObject.InScene || !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = this;
			co.stack.Push(routine);
			m_coroutines.Add(co);
			World.Advance(co);
			return co;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_coroutines) c.done = true;
			m_coroutines.Clear();
		}

		/// <summary>Calls the named method (any visibility) after time seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			World.invokes.Add(new World.PendingInvoke { target = this, method = methodName, time = Time.time + time });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	/// <summary>AddComponent of a class carrying this adds the required component first when it is missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

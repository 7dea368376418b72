// Stand-in for the Unity engine (UnityEngine 4.x): the engine's inner loop, internal only. It keeps the
// objects of the scene, runs the lifecycle messages (Awake/OnEnable on activation, Start before the first
// Update, OnMouseOver, Update/FixedUpdate/LateUpdate, OnGUI, OnDisable/OnDestroy), Invoke and coroutines, delivers
// SendMessage by reflection, destroys objects at the end of the frame, copies trees for Instantiate and
// loads levels. Script exceptions are logged as errors and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> allObjects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, int> levelIndexes = new Dictionary<string, int>();
		internal static bool inFrame;
		internal static string pendingLevel;

		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		/// <summary>Snapshot of the living objects in the scene (prefab assets excluded), in creation order.</summary>
		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>(allObjects.Count);
			foreach (GameObject go in allObjects)
				if (go.InScene) list.Add(go);
			return list;
		}

		// ---- reflection ----
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		/// <summary>Instance methods of that name declared on the type or its bases (any visibility), most derived first.</summary>
		internal static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName)) { byName = new Dictionary<string, MethodInfo[]>(); methodCache[type] = byName; }
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters) list.Add(m);
			found = list.ToArray();
			byName[name] = found;
			return found;
		}
		static MethodInfo Method0(Type type, string name)
		{
			foreach (MethodInfo m in Methods(type, name))
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		/// <summary>Calls a parameterless message on the component if it has one; exceptions are logged.</summary>
		internal static void Call(Component c, string message)
		{
			MethodInfo m = Method0(c.GetType(), message);
			if (m != null) Invoke(c, m, null);
		}
		internal static object Invoke(Component c, MethodInfo m, object[] args)
		{
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindComponentType(string className)
		{
			Type found;
			if (typeCache.TryGetValue(className, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && (t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
					{ found = t; break; }
				if (found != null) break;
			}
			if (found != null) typeCache[className] = found;
			return found;
		}

		// ---- lifecycle ----
		/// <summary>Brings one component's state in line with its object: Awake the first time it is live,
		/// OnEnable when live and enabled, OnDisable when it stops being either.</summary>
		internal static void Refresh(Component c)
		{
			GameObject go = c.m_gameObject;
			bool live = !c.m_destroyed && go != null && go.InScene && go.activeInHierarchy;
			if (live && !c.m_awakeCalled)
			{
				c.m_awakeCalled = true;
				Call(c, "Awake");
				if (c.m_destroyed || !go.InScene || !go.activeInHierarchy) return;
			}
			if (live && c.IsEnabledFlag && !c.m_enableCalled)
			{
				c.m_enableCalled = true;
				Call(c, "OnEnable");
			}
			else if ((!live || !c.IsEnabledFlag) && c.m_enableCalled)
			{
				c.m_enableCalled = false;
				Call(c, "OnDisable");
			}
			if (!live && c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
		}

		/// <summary>Refresh for the object and all its descendants, parents first.</summary>
		internal static void RefreshTree(GameObject go)
		{
			if (go == null || go.m_destroyed) return;
			foreach (Component c in go.m_components.ToArray()) Refresh(c);
			foreach (Transform child in go.m_transform.m_children.ToArray()) RefreshTree(child.m_gameObject);
		}

		/// <summary>Components that currently get frame messages (live and enabled), in scene order.</summary>
		static List<Component> LiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.m_components)
					if (c.m_enableCalled && !c.m_destroyed) list.Add(c);
			return list;
		}
		static void CallAll(string message)
		{
			foreach (Component c in LiveComponents())
				if (c.m_enableCalled && c.m_startCalled && !c.m_destroyed) Call(c, message);
		}

		/// <summary>One frame: Start, OnMouseExit/OnMouseEnter (as the mouse leaves or comes over a collider), OnMouseOver (to
		/// the collider the mouse rests over), FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI, then Destroy and a
		/// requested LoadLevel.</summary>
		internal static void Step(float dt)
		{
			inFrame = true;
			try
			{
				Time.BeginFrame(dt);
				Input.BeginFrame();
				foreach (Component c in LiveComponents())
					if (!c.m_startCalled && c.m_enableCalled && !c.m_destroyed)
					{
						c.m_startCalled = true;
						Call(c, "Start");
					}
				if (Input.mouseAtPosition) Input.mouseOver = ColliderUnder(Input.mousePosition);
				Collider over = Input.mouseOver != null ? Input.mouseOver.GetComponent<Collider>() : null;
				GameObject under = over != null && over.enabled ? over.m_gameObject : null;
				if (under != Input.mouseEntered)
				{
					if (Input.mouseEntered != null) Send(Input.mouseEntered, "OnMouseExit", null, false, SendMessageOptions.DontRequireReceiver, 0);
					Input.mouseEntered = under;
					if (under != null) Send(under, "OnMouseEnter", null, false, SendMessageOptions.DontRequireReceiver, 0);
				}
				if (under != null) Send(under, "OnMouseOver", null, false, SendMessageOptions.DontRequireReceiver, 0);
				// FixedUpdate runs exactly once per Step, just before Update, whatever dt is;
				// Unity runs it on its fixed time step, so zero or several times in one frame.
				CallAll("FixedUpdate");
				CallAll("Update");
				RunInvokes();
				RunCoroutines();
				CallAll("LateUpdate");
				RunGUI();
				FlushDestroyed();
			}
			finally { inFrame = false; }
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
			Input.EndFrame();
		}

		static void RunInvokes()
		{
			List<PendingInvoke> due = invokes.FindAll(p => p.time <= Time.time);
			due.Sort((a, b) => a.time.CompareTo(b.time));
			foreach (PendingInvoke p in due)
			{
				invokes.Remove(p);
				if (p.target.m_destroyed) continue;
				MethodInfo m = Method0(p.target.GetType(), p.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
				else Invoke(p.target, m, null);
			}
		}

		static void RunCoroutines()
		{
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_coroutines.Count == 0 || mb.m_destroyed) continue;
					foreach (Coroutine co in mb.m_coroutines.ToArray())
					{
						if (co.done) continue;
						bool ready = co.waitFor is Coroutine ? ((Coroutine)co.waitFor).done : Time.frameCount >= co.resumeFrame;
						if (ready) Advance(co);
					}
				}
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		internal static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
				co.waitFor = cur;
				co.resumeFrame = Time.frameCount + 1;
				return;
			}
		}
		static void Finish(Coroutine co)
		{
			co.done = true;
			co.owner.m_coroutines.Remove(co);
		}

		static void RunGUI()
		{
			foreach (Event e in Input.FrameEvents())
			{
				Event.s_current = e;
				try
				{
					foreach (Component c in LiveComponents())
						if (c.m_enableCalled && c.m_startCalled && !c.m_destroyed) Call(c, "OnGUI");
				}
				finally { Event.s_current = null; }
			}
		}

		/// <summary>The object of the nearest enabled collider that Camera.main's ray through the screen point hits, or null.</summary>
		internal static GameObject ColliderUnder(Vector3 screen)
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Ray ray = cam.ScreenPointToRay(screen);
			GameObject hit = null;
			float nearest = float.PositiveInfinity, t;
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.m_components)
				{
					Collider col = c as Collider;
					// Layers are not checked, so a collider on the Ignore Raycast layer still gets
					// OnMouseEnter, OnMouseOver and OnMouseExit here, which Unity does not send to
					// it.
					if (col != null && col.enabled && go.activeInHierarchy && col.Intersect(ray, out t) && t < nearest) { nearest = t; hit = go; }
				}
			return hit;
		}

		// ---- messages ----
		/// <summary>mode 0: the object; 1: the object and its ancestors; 2: the object and its descendants.
		/// Inactive objects get nothing.</summary>
		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, int mode)
		{
			List<GameObject> targets = new List<GameObject>();
			if (mode == 1) for (Transform t = go.m_transform; t != null; t = t.m_parent) targets.Add(t.m_gameObject);
			else if (mode == 2) AddTree(go, targets);
			else targets.Add(go);
			int received = 0;
			foreach (GameObject target in targets)
			{
				if (target.m_destroyed || !target.activeInHierarchy) continue;
				foreach (Component c in target.m_components.ToArray())
				{
					if (c.m_destroyed) continue;
					MethodInfo m = PickReceiver(c.GetType(), name, value, hasValue);
					if (m == null) continue;
					received++;
					ParameterInfo[] ps = m.GetParameters();
					object[] args = null;
					if (ps.Length == 1) args = new object[] { Coerce(value, ps[0].ParameterType) };
					Invoke(c, m, args);
				}
			}
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		static void AddTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.m_transform.m_children.ToArray()) AddTree(child.m_gameObject, list);
		}
		static MethodInfo PickReceiver(Type type, string name, object value, bool hasValue)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				int n = m.GetParameters().Length;
				if (n == 0 && none == null) none = m;
				else if (n == 1 && one == null) one = m;
			}
			if (hasValue && one != null) return one;
			return none ?? one;
		}
		static object Coerce(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
				try { return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { }
			return value;
		}

		// ---- destruction ----
		internal static void FlushDestroyed()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (!o.m_destroyed) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				AddTree(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray()) Teardown(c);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_components) c.m_destroyed = true;
					g.m_destroyed = true;
					allObjects.Remove(g);
				}
				Transform t = go.m_transform;
				if (t.m_parent != null) { t.m_parent.m_children.Remove(t); t.m_parent = null; }
			}
			else if (comp != null)
			{
				Teardown(comp);
				comp.m_destroyed = true;
				if (comp.m_gameObject != null) comp.m_gameObject.m_components.Remove(comp);
			}
			else obj.m_destroyed = true;
		}
		static void Teardown(Component c)
		{
			if (c.m_destroyed) return;
			if (c.m_enableCalled) { c.m_enableCalled = false; Call(c, "OnDisable"); }
			if (c.m_awakeCalled) Call(c, "OnDestroy");
			if (c is MonoBehaviour)
			{
				((MonoBehaviour)c).StopAllCoroutines();
				invokes.RemoveAll(p => p.target == c);
			}
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).m_gameObject;
			if (srcGo == null)
			{
				Object copy = original.CloneAsset();
				copy.ResetIdentity();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyObject(srcGo, null, map);
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform)) Remap((Component)o, map);
			root.name = srcGo.name + "(Clone)";
			if (position.HasValue) root.m_transform.position = position.Value;
			if (rotation.HasValue) root.m_transform.rotation = rotation.Value;
			root.m_asset = false;
			RefreshTree(root);
			return map[original];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			if (parent == null) go.m_asset = true;   // kept out of the scene until the copy is complete
			else { go.m_transform.m_parent = parent; parent.m_children.Add(go.m_transform); }
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			Transform st = src.m_transform, t = go.m_transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component cc = (Component)c.CloneAsset();
				cc.ResetIdentity();
				cc.m_gameObject = go;
				cc.m_awakeCalled = cc.m_enableCalled = cc.m_startCalled = false;
				if (cc is MonoBehaviour) ((MonoBehaviour)cc).m_coroutines = new List<Coroutine>();
				go.m_components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.m_children)
				if (!child.m_destroyed) CopyObject(child.m_gameObject, t, map);
			return go;
		}

		/// <summary>Points the copy's fields (and arrays/lists of objects) that refer into the copied tree at the copies.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					object v = f.GetValue(c);
					if (v == null) continue;
					if (v is Object)
					{
						Object n;
						if (map.TryGetValue((Object)v, out n)) f.SetValue(c, n);
					}
					else if (ft.IsArray && ft.GetArrayRank() == 1)
					{
						Array arr = (Array)((Array)v).Clone();
						for (int i = 0; i < arr.Length; i++)
						{
							Object e = arr.GetValue(i) as Object;
							Object n;
							if (e != null && map.TryGetValue(e, out n)) arr.SetValue(n, i);
						}
						f.SetValue(c, arr);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						IList list = (IList)Activator.CreateInstance(ft, v);
						if (typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
							for (int i = 0; i < list.Count; i++)
							{
								Object n;
								Object e = list[i] as Object;
								if (e != null && map.TryGetValue(e, out n)) list[i] = n;
							}
						f.SetValue(c, list);
					}
				}
		}

		// ---- levels ----
		internal static void LoadLevel(string name)
		{
			foreach (GameObject go in SceneObjects())
				if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_persistent) DestroyNow(go);
			int index;
			if (!levelIndexes.TryGetValue(name, out index)) { index = levelIndexes.Count; levelIndexes[name] = index; }
			bool startup = Application.s_loadedLevelName.Length == 0;
			Application.s_loadedLevelName = name;
			if (EngineHost.SceneBuilder != null) EngineHost.SceneBuilder(name);
			else Debug.LogError("Level '" + name + "' couldn't be loaded: no EngineHost.SceneBuilder.");
			if (startup) return;
			foreach (GameObject go in SceneObjects())
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					if (c.m_destroyed || !c.m_awakeCalled) continue;
					foreach (MethodInfo m in Methods(c.GetType(), "OnLevelWasLoaded"))
						if (m.GetParameters().Length == 1) { Invoke(c, m, new object[] { index }); break; }
				}
			}
		}

		/// <summary>Sends a message with no value to every live component (OnApplicationQuit).</summary>
		internal static void SendToAll(string message)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components.ToArray())
					if (!c.m_destroyed && c.m_awakeCalled) Call(c, message);
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in allObjects.ToArray())
				if (!go.m_destroyed && go.m_transform.m_parent == null) DestroyNow(go);
			allObjects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			prefabs.Clear();
			levelIndexes.Clear();
			pendingLevel = null;
			inFrame = false;
		}
	}
}

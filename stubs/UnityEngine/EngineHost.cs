// Stand-in for what the Unity engine itself does and no script can: the host-facing side of the
// UnityEngine stand-in (steps frames, sets input, registers prefabs, builds a scene on LoadLevel).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Folder read by Resources.Load for text assets (Data/mobs -> Data/mobs.txt).</summary>
		public static string ResourcesFolder;
		/// <summary>Folder returned by Application.persistentDataPath.</summary>
		public static string PersistentDataPath;
		/// <summary>Called by Application.LoadLevel(name) once the old scene's objects are gone.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>True once Application.Quit was called (the player would close).</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Every Debug.Log line, as it is written.</summary>
		public static event Action<string> Logged;

		internal static string ResourcesFolderOrDefault
		{
			get { return string.IsNullOrEmpty(ResourcesFolder) ? Path.Combine(AppContext.BaseDirectory, "Resources") : ResourcesFolder; }
		}
		internal static bool RaiseLogged(string line)
		{
			Action<string> h = Logged;
			if (h != null) h(line);
			return h != null;
		}

		/// <summary>Destroys every object (persistent ones too), forgets prefabs, input and time.</summary>
		public static void Reset()
		{
			World.Reset();
			QuitRequested = false;
			Input.Reset();
			Time.Reset();
			Screen.Reset();
			QualitySettings.s_level = QualitySettings.s_start;
			Application.s_loadedLevelName = "";
		}
		/// <summary>The project's quality levels (its quality settings), in order, and the level a start (and Reset) is at.</summary>
		public static void SetQualityLevels(string[] names, int startLevel)
		{
			QualitySettings.s_names = (string[])names.Clone();
			QualitySettings.s_level = QualitySettings.s_start = startLevel;
		}
		/// <summary>The scene's root objects (persistent ones too), active or not, in creation order.</summary>
		public static List<GameObject> RootObjects()
		{
			return World.SceneObjects().FindAll(go => go.transform.parent == null);
		}
		/// <summary>An object's components, as Unity's inspector lists them.</summary>
		public static List<Component> Components(GameObject go) { return new List<Component>(go.m_components); }
		/// <summary>Runs one frame of the given deltaTime (scaled by Time.timeScale).</summary>
		public static void Step(float deltaTime) { World.Step(deltaTime); }
		/// <summary>Runs n frames of the given deltaTime.</summary>
		public static void RunFrames(int n, float deltaTime)
		{
			for (int i = 0; i < n; i++) World.Step(deltaTime);
		}
		/// <summary>Presses (true) or releases (false) a key from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool held) { Input.SetKey(key, held); }
		public static void SetMouseButton(int button, bool held) { Input.SetMouseButton(button, held); }
		/// <summary>Moves the mouse (screen pixels from the bottom left); Input.mousePosition reads it at once. From the next
		/// frame on it rests over the nearest collider that Camera.main's ray through it hits, if any, found each frame.</summary>
		public static void SetMousePosition(Vector3 position)
		{
			Input.SetMousePosition(position);
			Input.mouseAtPosition = true;
		}
		/// <summary>Rests the mouse over an object (null: over none); while it rests over an enabled collider, every frame
		/// sends that object OnMouseOver.</summary>
		public static void SetMouseOver(GameObject go) { Input.mouseOver = go; Input.mouseAtPosition = false; }
		/// <summary>A new prefab asset (outside the scene: no Awake/Start/Update) that Resources.Load(path) returns.</summary>
		public static GameObject NewPrefab(string path)
		{
			GameObject go = new GameObject(Path.GetFileName(path));
			go.m_asset = true;
			World.prefabs[path] = go;
			return go;
		}
	}
}

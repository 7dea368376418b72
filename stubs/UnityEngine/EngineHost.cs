// Stand-in for what the Unity engine itself does and no script can: the host-facing side of the
// UnityEngine stand-in (steps frames, sets input, registers prefabs, builds a scene on LoadLevel).
using System;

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
		/// <summary>Every Debug.Log line, as it is written.</summary>
		public static event Action<string> Logged;

		/// <summary>Destroys every object (persistent ones too), forgets prefabs, input and time.</summary>
		public static void Reset() { throw new NotImplementedException(); }
		/// <summary>Runs one frame of the given deltaTime (scaled by Time.timeScale).</summary>
		public static void Step(float deltaTime) { throw new NotImplementedException(); }
		/// <summary>Runs n frames of the given deltaTime.</summary>
		public static void RunFrames(int n, float deltaTime) { throw new NotImplementedException(); }
		/// <summary>Presses (true) or releases (false) a key from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool held) { throw new NotImplementedException(); }
		public static void SetMouseButton(int button, bool held) { throw new NotImplementedException(); }
		public static void SetMousePosition(Vector3 position) { throw new NotImplementedException(); }
		/// <summary>A new prefab asset (outside the scene: no Awake/Start/Update) that Resources.Load(path) returns.</summary>
		public static GameObject NewPrefab(string path) { throw new NotImplementedException(); }
		/// <summary>Registers an existing object as the prefab under path (it leaves the scene).</summary>
		public static void RegisterPrefab(string path, GameObject prefab) { throw new NotImplementedException(); }
	}
}

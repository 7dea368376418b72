// Stand-in for the Unity engine (UnityEngine 4.x): Application (levels, folders, screenshots, quit), Debug
// (lines go to EngineHost.Logged, or to the console without a handler), Screen, Resources (prefabs registered by the host, text files
// of the Resources folder), TextAsset, QualitySettings and Cursor.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static string s_loadedLevelName = "";

		public static string loadedLevelName { get { return s_loadedLevelName; } }

		/// <summary>Destroys the scene's objects except DontDestroyOnLoad ones, builds the named scene through
		/// EngineHost.SceneBuilder, then sends OnLevelWasLoaded(index) to every active object (not for the first level
		/// after start or Reset, as Unity's startup scene). Called during a frame, this happens at the end of that frame;
		/// otherwise at once.</summary>
		public static void LoadLevel(string name)
		{
			if (World.inFrame) World.pendingLevel = name;
			else World.LoadLevel(name);
		}

		/// <summary>EngineHost.PersistentDataPath (created if missing).</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = EngineHost.PersistentDataPath;
				if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		/// <summary>Sends OnApplicationQuit to every active object.</summary>
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
			World.SendToAll("OnApplicationQuit");
		}

		/// <summary>Writes a PNG of a blank (opaque black) screen of Screen.width x Screen.height to filename at once.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Texture2D shot = new Texture2D(Screen.width, Screen.height);
			Color32[] black = new Color32[Screen.width * Screen.height];
			for (int i = 0; i < black.Length; i++) black[i] = new Color32(0, 0, 0, 255);
			shot.SetPixels32(black);
			string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllBytes(filename, shot.EncodeToPNG());
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		/// <summary>The message's text as one line (errors prefixed "Error: ").</summary>
		public static void Log(object message) { Write(Text(message)); }
		public static void Log(object message, Object context) { Write(Text(message)); }
		public static void LogError(object message) { Write("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Write("Error: " + exception); }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		/// <summary>To EngineHost.Logged's handlers; to the console when there is none (so a host that prints them
		/// does not get each line twice).</summary>
		static void Write(string line)
		{
			if (!EngineHost.RaiseLogged(line)) Console.Out.WriteLine(line);
		}
	}

	public static class Screen
	{
		internal static int s_width = 1280, s_height = 720;
		internal static bool s_fullScreen;
		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
		public static bool fullScreen { get { return s_fullScreen; } set { s_fullScreen = value; } }
		/// <summary>The monitor's modes (4:3, 16:10 and 16:9 sizes), smallest first, as Unity lists them.</summary>
		public static Resolution[] resolutions
		{
			get
			{
				int[,] sizes = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 800 }, { 1280, 960 }, { 1366, 768 }, { 1600, 900 }, { 1680, 1050 }, { 1920, 1080 } };
				Resolution[] r = new Resolution[sizes.GetLength(0)];
				for (int i = 0; i < r.Length; i++) r[i] = new Resolution { width = sizes[i, 0], height = sizes[i, 1] };
				return r;
			}
		}
		/// <summary>The desktop's mode (the largest of resolutions).</summary>
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_width = width;
			s_height = height;
			s_fullScreen = fullscreen;
		}
		internal static void Reset() { s_width = 1280; s_height = 720; s_fullScreen = false; }
	}

	public static class Resources
	{
		/// <summary>The prefab the host registered under path; otherwise the text file &lt;EngineHost.ResourcesFolder&gt;/path.txt
		/// as a TextAsset named after the file; otherwise null.</summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			if (World.prefabs.TryGetValue(path, out prefab) && prefab) return prefab;
			string file = Path.Combine(EngineHost.ResourcesFolderOrDefault, path + ".txt");
			if (File.Exists(file)) return new TextAsset(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file));
			return null;
		}
	}

	public class TextAsset : Object
	{
		readonly string m_text;
		internal TextAsset(string text, string name) { m_text = text; this.name = name; }
		public string text { get { return m_text; } }
	}

	public static class QualitySettings
	{
		/// <summary>The project's levels (EngineHost.SetQualityLevels); a new Unity project's six until set.</summary>
		internal static string[] s_names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		internal static int s_level = 3, s_start = 3;
		public static string[] names { get { return (string[])s_names.Clone(); } }
		public static int GetQualityLevel() { return s_level; }
		public static void SetQualityLevel(int index) { s_level = Mathf.Clamp(index, 0, s_names.Length - 1); }
	}

	public enum CursorMode { Auto = 0 }

	public static class Cursor
	{
		/// <summary>Nothing is drawn.</summary>
		public static void SetCursor(Texture2D cursor, Vector2 hot, CursorMode cursorMode) { }
	}
}

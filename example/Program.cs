using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for this game's scripts and no more. It builds the objects of a
/// scene (example/Scenes), runs frames, and reads typed commands from standard input so that a
/// user can act as the player. The game's Debug.Log lines are printed as they come.
/// </summary>
public static class Program
{
	public const float FRAME_TIME = 1f / 30f;

	public static int Main(string[] args)
	{
		string saves = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "saves");
		// A seed makes the runes fall the same way until mobs come (WaveData has its own unseeded System.Random).
		if (args.Length > 1) UnityEngine.Random.seed = int.Parse(args[1]);
		Run(Console.In, Console.Out, saves);
		return 0;
	}

	/// <summary>Starts at the main scene, then runs commands until "quit" or the end of input.</summary>
	public static void Run(TextReader input, TextWriter output, string saveFolder)
	{
		EngineHost.Reset();
		// The project's quality levels (its quality settings) are the game's own list.
		EngineHost.SetQualityLevels(Strings.QUALITY_LIST.ToArray(), Strings.QUALITY_LIST.IndexOf(Strings.QUALITY_DEFAULT));
		EngineHost.PersistentDataPath = saveFolder;
		Action<string> log = line => output.WriteLine(line);
		EngineHost.Logged += log;
		EngineHost.SceneBuilder = name => Scenes.Build(name);
		GlobalManagerSetup.RegisterPrefab();
		output.WriteLine("Saves in " + saveFolder + ". Type 'help' for the commands.");
		try
		{
			Application.LoadLevel(Strings.SCENE_MAIN);
			EngineHost.Step(FRAME_TIME);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				output.WriteLine("> " + line);
				if (line == "quit")
				{
					// Closing the game sends OnApplicationQuit, as Unity does (the global manager saves).
					Application.Quit();
					break;
				}
				try
				{
					output.WriteLine(Execute(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
				}
				catch (Exception e)
				{
					output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
				}
				if (EngineHost.QuitRequested)
				{
					output.WriteLine("the game has quit");
					break;
				}
			}
		}
		finally
		{
			EngineHost.Logged -= log;
		}
	}

	static readonly string HELP =
		"load <scene> [level] [infinity]   build a scene (" + string.Join(", ", Scenes.Names) + ")\n" +
		"frames <n>                        run n frames of 1/30 s\n" +
		"key <key>[+<key>...]              press keys for one frame, then release them last first (e.g. key Escape, key LeftAlt+D)\n" +
		"keydown <key> | keyup <key>       hold or release a key\n" +
		"type <path> <text>                type text into an input field (empty text clears it)\n" +
		"click <path>                      mouse press, release and click on an object\n" +
		"press <path> down|up              mouse press or release on an object (a release on the pressed one clicks it)\n" +
		"hover <path> on|off               mouse over an object (hover, enter/exit, tooltip)\n" +
		"mouse <x> <y>                     move the mouse to a screen position\n" +
		"choose <path> <item>              choose an item of a popup list (as a click on it)\n" +
		"dump [path]                       the scene's objects (or one object's subtree)\n" +
		"quit                              close the game (OnApplicationQuit: the city and system data are saved)";

	/// <summary>The object the mouse was pressed on: a release over it is a click.</summary>
	static GameObject pressed;

	static string Execute(string[] cmd)
	{
		switch (cmd[0])
		{
		case "help":
			return HELP;
		case "load":
			if (cmd.Length < 2 || Array.IndexOf(Scenes.Names, cmd[1]) < 0)
				return "unknown scene; scenes: " + string.Join(", ", Scenes.Names);
			// The battle's level and kind go where the map's towers put them (the global manager).
			if (cmd[1] == Strings.SCENE_BATTLE)
			{
				if (cmd.Length > 2)
				{
					int level;
					if (!int.TryParse(cmd[2], out level) || GameDataManager.Instance().getLevelInfo(level) == null)
						return "no level " + cmd[2] + "; levels are 1 to " + GameDataManager.Instance().levelData.Length;
					TOEMonoBehavior.GLOBAL_MANAGER.selectedLevel = level;
					TOEMonoBehavior.GLOBAL_MANAGER.selectedInfinityTower = cmd.Length > 3 && cmd[3] == "infinity";
				}
			}
			Application.LoadLevel(cmd[1]);
			EngineHost.Step(FRAME_TIME);
			return "loaded " + Application.loadedLevelName;
		case "frames":
			int n = cmd.Length > 1 ? int.Parse(cmd[1]) : 1;
			EngineHost.RunFrames(n, FRAME_TIME);
			return "ran " + n + " frames";
		case "key":
		case "keydown":
		case "keyup":
			if (cmd.Length < 2) return "which key?";
			List<KeyCode> keys = new List<KeyCode>();
			foreach (string k in cmd[1].Split('+'))
			{
				KeyCode code;
				if (!Enum.TryParse(k, true, out code) || !char.IsLetter(k[0])) return "unknown key " + k;
				keys.Add(code);
			}
			foreach (KeyCode k in keys) EngineHost.SetKey(k, cmd[0] != "keyup");
			EngineHost.Step(FRAME_TIME);
			// As a player lets go of them: the last key first, a frame apart (Alt+P is heard as P comes up with Alt held).
			for (int i = keys.Count - 1; i >= 0 && cmd[0] == "key"; i--)
			{
				EngineHost.SetKey(keys[i], false);
				EngineHost.Step(FRAME_TIME);
			}
			return cmd[0] + " " + cmd[1];
		case "type":
			// The field's path is the shortest run of words that names an input field; the rest is the text.
			for (int i = 2; i <= cmd.Length; i++)
			{
				GameObject field = FindPath(string.Join(" ", cmd, 1, i - 1));
				UIInput input = field == null ? null : field.GetComponent<UIInput>();
				if (input == null) continue;
				input.text = string.Join(" ", cmd, i, cmd.Length - i);
				EngineHost.Step(FRAME_TIME);
				return "typed \"" + input.text + "\"";
			}
			return "no input field at " + string.Join(" ", cmd, 1, cmd.Length - 1);
		case "mouse":
			if (cmd.Length < 3) return "mouse <x> <y>";
			EngineHost.SetMousePosition(new Vector3(float.Parse(cmd[1]), float.Parse(cmd[2]), 0));
			EngineHost.Step(FRAME_TIME);
			return "mouse at " + cmd[1] + "," + cmd[2];
		case "click":
		case "press":
		case "hover":
			if (cmd.Length < 2) return cmd[0] + " needs an object path";
			string last = cmd[cmd.Length - 1];
			bool state = cmd[0] != "click" && cmd.Length > 2 && (last == "down" || last == "up" || last == "on" || last == "off");
			string target = string.Join(" ", cmd, 1, cmd.Length - (state ? 2 : 1));
			GameObject go = FindPath(target);
			if (go == null) return "no object at " + target;
			// The mouse reaches an object through its collider: one with none or one switched off (a disabled button), or a hidden one, takes nothing.
			Collider col = go.GetComponent<Collider>();
			if (col == null || !col.enabled) return target + " takes no mouse (" + (col == null ? "it has no collider)" : "its collider is off)");
			bool on = !state || last == "down" || last == "on";
			if (on && !go.activeInHierarchy) return target + " is not shown";
			// The mouse goes over the object first, for scripts that raycast from it, and rests there until it leaves (off the screen).
			bool leaves = cmd[0] == "hover" && !on;
			if (leaves) EngineHost.SetMousePosition(new Vector3(-1f, -1f, 0f));
			else if (Camera.main != null) EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(go.transform.position));
			EngineHost.SetMouseOver(leaves ? null : go);
			if (cmd[0] == "hover")
			{
				Send(go, "OnHover", on);
				Send(go, "OnTooltip", on);
			}
			else
			{
				// The left button goes down (and up) over frames, so scripts that read Input see the click; as Unity does,
				// the mouse events come before the Update of the frame that sees the button change, NGUI's after it.
				// The mouse arrives first: a frame leaves the last object (OnMouseExit) and enters this one before the press.
				if (cmd[0] == "click" || on)
				{
					EngineHost.Step(FRAME_TIME);
					EngineHost.SetMouseButton(0, true);
					Send(go, "OnMouseDown", null);
					EngineHost.Step(FRAME_TIME);
					Send(go, "OnPress", true);
					pressed = go;
				}
				if (cmd[0] == "click" || !on)
				{
					EngineHost.SetMouseButton(0, false);
					Send(go, "OnMouseUp", null);
					if (pressed == go) Send(go, "OnMouseUpAsButton", null);
					EngineHost.Step(FRAME_TIME);
					Send(go, "OnPress", false);
					if (pressed == go) Send(go, "OnClick", null);
					pressed = null;
				}
			}
			EngineHost.Step(FRAME_TIME);
			return cmd[0] + " " + target;
		case "choose":
			if (cmd.Length < 3) return "choose <path> <item>";
			string listPath = string.Join(" ", cmd, 1, cmd.Length - 2), item = cmd[cmd.Length - 1];
			GameObject listObj = FindPath(listPath);
			UIPopupList list = listObj != null ? listObj.GetComponent<UIPopupList>() : null;
			if (list == null) return "no popup list at " + listPath;
			if (!list.items.Contains(item)) return "no item " + item + "; items: " + string.Join(", ", list.items);
			// What a click on the item does: the selection changes and the list's receiver hears of it.
			list.selection = item;
			EngineHost.Step(FRAME_TIME);
			return "chose " + item;
		case "dump":
			StringBuilder sb = new StringBuilder();
			if (cmd.Length > 1)
			{
				string path = string.Join(" ", cmd, 1, cmd.Length - 1);
				GameObject root = FindPath(path);
				if (root == null) return "no object at " + path;
				Dump(root.transform, PathOf(root.transform.parent), sb);
			}
			else
			{
				sb.AppendLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
				foreach (GameObject r in EngineHost.RootObjects()) Dump(r.transform, "", sb);
			}
			return sb.ToString().TrimEnd();
		}
		return "unknown command " + cmd[0] + " (help lists them)";
	}

	static void Send(GameObject go, string message, object value)
	{
		if (go == null) return;
		if (value == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// An object by its path from a root, active or not: names joined by '/', with "#2" after a
	/// name for the second object of that name among its siblings, as dump prints them.
	/// </summary>
	public static GameObject FindPath(string path)
	{
		List<Transform> level = Children(null);
		Transform found = null;
		foreach (string part in path.Split('/'))
		{
			found = level.Find(t => Label(t) == part);
			if (found == null) return null;
			level = Children(found);
		}
		return found.gameObject;
	}

	/// <summary>The children of t, or the scene's root objects when t is null.</summary>
	static List<Transform> Children(Transform t)
	{
		if (t == null) return EngineHost.RootObjects().ConvertAll(r => r.transform);
		List<Transform> list = new List<Transform>();
		foreach (Transform child in t) list.Add(child);
		return list;
	}

	/// <summary>The object's name, with "#n" when it is the n-th (n > 1) of that name among its siblings.</summary>
	static string Label(Transform t)
	{
		List<Transform> siblings = Children(t.parent);
		int n = siblings.FindAll(o => o.name == t.name).IndexOf(t) + 1;
		return n > 1 ? t.name + "#" + n : t.name;
	}

	static string PathOf(Transform t)
	{
		return t == null ? "" : PathOf(t.parent) + Label(t) + "/";
	}

	static readonly string[] SHOWN = { "text", "spriteName", "isChecked", "isEnabled", "selection", "clip", "isPlaying" };

	static void Dump(Transform t, string prefix, StringBuilder sb)
	{
		string path = prefix + Label(t);
		sb.Append(path).Append(t.gameObject.activeSelf ? "" : " (inactive)").Append(" :");
		foreach (Component c in EngineHost.Components(t.gameObject))
		{
			if (c is Transform) continue;
			sb.Append(' ').Append(c.GetType().Name);
			List<string> values = new List<string>();
			foreach (string member in SHOWN)
			{
				PropertyInfo p = c.GetType().GetProperty(member);
				FieldInfo f = p == null ? c.GetType().GetField(member) : null;
				object v = p != null ? p.GetValue(c, null) : f != null ? f.GetValue(c) : null;
				if (v != null) values.Add(member + "=\"" + v + "\"");
			}
			// A panel shows how far it is faded in (the conquest map's tower popup).
			if (c is UIPanel) values.Add("alpha=\"" + ((UIPanel)c).alpha + "\"");
			if (values.Count > 0) sb.Append('[').Append(string.Join(" ", values)).Append(']');
		}
		if (t.localRotation != Quaternion.identity) sb.Append(" rotation=").Append(t.localEulerAngles);
		sb.AppendLine();
		foreach (Transform child in t) Dump(child, path + "/", sb);
	}
}

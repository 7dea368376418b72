// Stand-in for the Unity engine (UnityEngine 4.x): Time, Input (fed by EngineHost.SetKey/SetMouseButton/
// SetMousePosition/SetMouseOver; keys and buttons are sampled at the start of each frame, the mouse position is taken at
// once), Event (for OnGUI) and the KeyCode enum.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_time, s_deltaTime, s_realtime, s_timeScale = 1f;
		internal static int s_frameCount;
		/// <summary>Scaled seconds of the current frame (the host's dt times timeScale).</summary>
		public static float deltaTime { get { return s_deltaTime; } }
		/// <summary>Real seconds since the start (the host's frames, whatever timeScale is).</summary>
		public static float realtimeSinceStartup { get { return s_realtime; } }
		/// <summary>Scaled game time at the start of this frame.</summary>
		public static float time { get { return s_time; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0 ? 0 : value; } }
		public static int frameCount { get { return s_frameCount; } }

		internal static void BeginFrame(float dt)
		{
			s_frameCount++;
			s_realtime += dt;
			s_deltaTime = dt * s_timeScale;
			s_time += s_deltaTime;
		}
		internal static void Reset()
		{
			s_time = s_deltaTime = s_realtime = 0f;
			s_timeScale = 1f;
			s_frameCount = 0;
		}
	}

	/// <summary>Keys and mouse buttons as the host set them, sampled when a frame starts: GetMouseButtonDown is true during
	/// the first frame a button is held, GetKeyUp during the first frame after a key was released.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), prevHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] hostButtons = new bool[3];
		static bool[] buttons = new bool[3], prevButtons = new bool[3];
		static readonly bool[] buttonDown = new bool[3], buttonUp = new bool[3];
		static Vector3 hostMouse, mouse;
		/// <summary>The object the mouse rests over (the frame loop sends its collider OnMouseOver), and the one it last
		/// entered (sent OnMouseEnter, and OnMouseExit once the mouse leaves it).</summary>
		internal static GameObject mouseOver, mouseEntered;
		/// <summary>Set while the mouse was put at a screen position (not on an object by path): each frame then finds what
		/// lies under it, as things move or a modal opens and closes.</summary>
		internal static bool mouseAtPosition;

		internal static void SetKey(KeyCode key, bool isHeld) { if (isHeld) hostKeys.Add(key); else hostKeys.Remove(key); }
		internal static void SetMouseButton(int button, bool isHeld) { hostButtons[button] = isHeld; }
		internal static void SetMousePosition(Vector3 p) { hostMouse = p; mouse = p; }

		internal static void BeginFrame()
		{
			held = new HashSet<KeyCode>(hostKeys);
			down.Clear(); up.Clear();
			foreach (KeyCode k in held) if (!prevHeld.Contains(k)) down.Add(k);
			foreach (KeyCode k in prevHeld) if (!held.Contains(k)) up.Add(k);
			for (int i = 0; i < 3; i++)
			{
				buttons[i] = hostButtons[i];
				buttonDown[i] = buttons[i] && !prevButtons[i];
				buttonUp[i] = !buttons[i] && prevButtons[i];
			}
			mouse = hostMouse;
		}
		internal static void EndFrame()
		{
			prevHeld = new HashSet<KeyCode>(axesReset ? hostKeys : held);
			prevButtons = (bool[])(axesReset ? hostButtons : buttons).Clone();
			axesReset = false;
		}
		internal static void Reset()
		{
			hostKeys.Clear(); held.Clear(); prevHeld.Clear(); down.Clear(); up.Clear();
			for (int i = 0; i < 3; i++) hostButtons[i] = buttons[i] = prevButtons[i] = buttonDown[i] = buttonUp[i] = false;
			hostMouse = mouse = Vector3.zero;
			mouseOver = mouseEntered = null;
			mouseAtPosition = false;
			axesReset = false;
			Event.s_current = null;
		}

		/// <summary>This frame's GUI events: key downs, key ups, mouse downs, mouse ups, then a Repaint.</summary>
		internal static List<Event> FrameEvents()
		{
			List<Event> list = new List<Event>();
			bool alt = held.Contains(KeyCode.LeftAlt) || held.Contains(KeyCode.RightAlt);
			foreach (KeyCode k in down) list.Add(new Event(EventType.KeyDown, k, 0, alt));
			foreach (KeyCode k in up) list.Add(new Event(EventType.KeyUp, k, 0, alt));
			for (int i = 0; i < 3; i++)
			{
				if (buttonDown[i]) list.Add(new Event(EventType.MouseDown, KeyCode.None, i, alt));
				if (buttonUp[i]) list.Add(new Event(EventType.MouseUp, KeyCode.None, i, alt));
			}
			list.Add(new Event(EventType.Repaint, KeyCode.None, 0, alt));
			return list;
		}

		/// <summary>Screen pixels, origin at the bottom left.</summary>
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
		public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }
		/// <summary>For the rest of this frame nothing is held, pressed or released; keys still held do not count as pressed again.</summary>
		public static void ResetInputAxes()
		{
			held.Clear(); down.Clear(); up.Clear();
			for (int i = 0; i < 3; i++) buttons[i] = buttonDown[i] = buttonUp[i] = false;
			axesReset = true;
		}
		static bool axesReset;
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7 }

	/// <summary>The GUI event being handled; set only while OnGUI runs.</summary>
	public sealed class Event
	{
		internal static Event s_current;
		EventType m_type;
		KeyCode m_key;
		int m_button;
		bool m_alt;
		internal Event(EventType type, KeyCode key, int button, bool alt)
		{
			m_type = type; m_key = key; m_button = button; m_alt = alt;
		}
		public static Event current { get { return s_current; } }
		public bool isMouse { get { return m_type == EventType.MouseDown || m_type == EventType.MouseUp; } }
		public bool isKey { get { return m_type == EventType.KeyDown || m_type == EventType.KeyUp; } }
		public int button { get { return m_button; } }
		public bool alt { get { return m_alt; } }
		public KeyCode keyCode { get { return m_key; } }
	}

	/// <summary>Unity's key codes of a plain keyboard (with Unity's numbers).</summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308
	}
}

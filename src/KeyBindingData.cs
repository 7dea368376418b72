using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle bar's keys: gear 1 to 6, spells Q W E R T Y, troops 7 and 8.
/// </summary>
[Serializable]
public class KeyBindingData
{
	/// <summary>
	/// Short labels for keys that OptionsKeydownSnag.KeyCodeCharacter does not name; every default
	/// key here types its own character, so none needs one.
	/// </summary>
	public static Dictionary<KeyCode, string> KEYCODE_LABEL = new Dictionary<KeyCode, string>();

	public KeyCode[] bb_GearButtons = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6 };
	public KeyCode[] bb_SpellButtons = { KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.R, KeyCode.T, KeyCode.Y };
	public KeyCode[] bb_TroopButtons = { KeyCode.Alpha7, KeyCode.Alpha8 };
}

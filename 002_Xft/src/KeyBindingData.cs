using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle bar's keys: gear 1 to 6, spells Q W E R T Y, troops 7 and 8.
/// </summary>
[Serializable]
public class KeyBindingData
{
	/// <summary>Short labels for keys whose KeyCode name is long.</summary>
	public static Dictionary<KeyCode, string> KEYCODE_LABEL = new Dictionary<KeyCode, string> {
		{ KeyCode.Alpha1, "1" }, { KeyCode.Alpha2, "2" }, { KeyCode.Alpha3, "3" }, { KeyCode.Alpha4, "4" },
		{ KeyCode.Alpha5, "5" }, { KeyCode.Alpha6, "6" }, { KeyCode.Alpha7, "7" }, { KeyCode.Alpha8, "8" },
		{ KeyCode.Alpha9, "9" }, { KeyCode.Alpha0, "0" } };

	public KeyCode[] bb_GearButtons = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6 };
	public KeyCode[] bb_SpellButtons = { KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.R, KeyCode.T, KeyCode.Y };
	public KeyCode[] bb_TroopButtons = { KeyCode.Alpha7, KeyCode.Alpha8 };
}

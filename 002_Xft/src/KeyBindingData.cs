using System;
using System.Collections.Generic;
using UnityEngine;

public class KeyBindingData
{
	public static Dictionary<KeyCode, string> KEYCODE_LABEL;
	public KeyCode[] bb_GearButtons;
	public KeyCode[] bb_SpellButtons;
	public KeyCode[] bb_TroopButtons;
}

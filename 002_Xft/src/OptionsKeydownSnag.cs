using System;
using UnityEngine;

public static class OptionsKeydownSnag
{
	public static string KeyCodeCharacter(KeyCode key) { throw new NotImplementedException(); }
}

using UnityEngine;

/// <summary>
/// Key labels for the key bindings.
/// </summary>
public static class OptionsKeydownSnag
{
	/// <summary>
	/// The character a key types: "A" for A, "1" for Alpha1 or Keypad1; "Invalid" for any other
	/// key.
	/// </summary>
	public static string KeyCodeCharacter(KeyCode key)
	{
		string name = key.ToString();
		if(name.Length == 1)
		{
			return name;
		}
		if((name.StartsWith("Alpha") || name.StartsWith("Keypad")) && char.IsDigit(name[name.Length - 1]) && !char.IsDigit(name[name.Length - 2]))
		{
			return name.Substring(name.Length - 1);
		}
		return "Invalid";
	}
}

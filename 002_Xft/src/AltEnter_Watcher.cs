using UnityEngine;

/// <summary>
/// Alt+Enter switches between full screen and a window.
/// </summary>
public class AltEnter_Watcher : MonoBehaviour
{
	void Update()
	{
		if ((Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) && Input.GetKeyUp(KeyCode.Return))
		{
			Screen.fullScreen = !Screen.fullScreen;
		}
	}
}

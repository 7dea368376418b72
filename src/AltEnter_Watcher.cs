using UnityEngine;

/// <summary>
/// Alt+Enter switches between full screen and a window; the global data keeps the switch (with the
/// present size) for the next start, as Options' OK keeps a resolution.
/// </summary>
public class AltEnter_Watcher : MonoBehaviour
{
	void Update()
	{
		if ((Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) && Input.GetKeyUp(KeyCode.Return))
		{
			GlobalData gd = GetComponent<GlobalManager>().globalData;
			gd.UpdateResolutionDisplay(true);
			gd.fullScreen = !Screen.fullScreen;
			Screen.fullScreen = gd.fullScreen;
		}
	}
}

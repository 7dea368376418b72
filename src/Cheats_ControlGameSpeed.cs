/*
 * Debug keys that double, halve or reset Time.timeScale and toggle a pause, remembering the last
 * running speed so that unpausing restores it; the scale goes back to 1 when the component is
 * destroyed.
 */
using UnityEngine;

public class Cheats_ControlGameSpeed : MonoBehaviour {

	public float currentGameSpeed = 0.0f;
	public KeyCode IncreaseSpeed = KeyCode.PageUp;
	public KeyCode DecreaseSpeed = KeyCode.PageDown;
	public KeyCode ResetSpeed = KeyCode.End;
	public KeyCode Pause = KeyCode.Home;

	public bool isPaused = false;

	// Update is called once per frame
	void LateUpdate () {
		if (Time.timeScale > 0)
		{
			isPaused = false;
			currentGameSpeed = Time.timeScale;
			if ( Input.GetKeyUp(IncreaseSpeed) )
			{
				Time.timeScale *= 2.0f;
			}
			else if ( Input.GetKeyUp(DecreaseSpeed) )
			{
				Time.timeScale /= 2.0f;
			}
			else if ( Input.GetKeyUp(ResetSpeed) )
			{
				Time.timeScale = 1.0f;
			}
		}
		else
		{
			isPaused = true;
		}

		if ( Input.GetKeyUp(Pause) )
		{
			isPaused = !isPaused;
			// Example: at speed 4, pausing sets timeScale to 0 and leaves currentGameSpeed at 4,
			// and the next press restores 4.
			Time.timeScale = (isPaused)? 0 : currentGameSpeed;
		}
	}

	
	void OnDestroy()
	{
		Time.timeScale = 1.0f;
	}
}

using UnityEngine;

public class CreditsEscapeHelper : MonoBehaviour 
{
	public enum State
	{
		LISTENING, // in this state no logic happens
		FADING, // in this state we're "live" and doing fade logic
		HOLDING // in this state we hold off on fading until time is right
	}
	
	public UILabel Label;
	public float HoldTime;
	float FADE_SPEED = .5f;
	float fadeDir = 1;
	float holdTimeLeft;
	State myState = State.LISTENING;

	/// <summary>
	/// The label starts hidden until input arrives.
	/// </summary>
	void Awake()
	{
		Label.alpha = 0;
	}

	/// <summary>
	/// Any non-left mouse button, or any key other than Escape pressed without Alt, shows the
	/// label. Repeated events are harmless, since StartFadeIn only changes state.
	/// </summary>
	void OnGUI() 
	{
		Event current = Event.current;
		if (current.isMouse)
		{
			if (current.button != 0)
			{	               
				StartFadeIn();
			}
		}
		else if (current.isKey)
		{
			if (current.keyCode != KeyCode.Escape && !current.alt)
			{
				StartFadeIn();
			}
		}
	}

	/// <summary>
	/// While holding, new input restarts the hold timer. While fading in, input changes nothing.
	/// </summary>
	void StartFadeIn()
	{
		// this shoudl only happen while listening 
		if(myState == State.LISTENING)
		{
			fadeDir = 1;
			myState = State.FADING;
		}
		// or you've clicked you want to fade in already
		else if (myState == State.HOLDING)
		{
			holdTimeLeft = HoldTime;
		}
		// user is trying to stop fade out and come back in
		else if(myState == State.FADING && fadeDir == -1)//fading out
		{
			fadeDir = 1;
		}
	}

	void LateUpdate()
	{
		if(myState == State.FADING)
		{
			// Alpha changes by 1/FADE_SPEED = 2 per second, so a full fade takes 0.5 s.
			Label.alpha = Label.alpha + fadeDir * Time.deltaTime/FADE_SPEED;
			if(fadeDir == 1)
			{
				if(Label.alpha >= 1)
				{
					holdTimeLeft = HoldTime;
					myState = State.HOLDING;
				}
			}
			else
			{
				if(Label.alpha <= 0)
				{
					myState = State.LISTENING;
				}
			}
		}
		else if(myState == State.HOLDING)
		{
			// Clamped at 0 so the exact-zero check below is reached.
			holdTimeLeft = Mathf.Max(holdTimeLeft - Time.deltaTime,0);
			if(holdTimeLeft == 0)
			{
				fadeDir = -1;
				myState = State.FADING;
			}
		}
	}
}

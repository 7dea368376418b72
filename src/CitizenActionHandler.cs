using UnityEngine;
using CricketsUtilities;

public class CitizenActionHandler : TOEMonoBehavior
{
	/// <summary>
	/// Seconds allowed per request round. Each retry adds one more round of waiting without sending
	/// the requests again.
	/// </summary>
	private static float REQUEST_TIMEOUT = 2.5f;

	private CitizenRegion region;
	private CitizenAction action;

	private float requestTimeoutIn;

	/// <summary>
	/// Static flag: while it stays set, every handler removes itself on its next Update.
	/// </summary>
	public static bool destroyAllActions;

	public void Setup( CitizenAction action)
	{
		this.action = action;
		action.handler = this;
		region = action.creator.region;
	}

	public void CancelAction()
	{
		ActionComplete(false);
	}

	void ActionComplete( bool finished)
	{
		for ( int i = 0; i < action.confirmedCitizens.Count; i++)
		{
			Citizen ctzn = action.confirmedCitizens[i];
			if ( finished)
			{
				ctzn.ActionCompleted( action);
			}
			else
			{
				ctzn.ActionCancelled();
			}
		}

		// Removes only this handler component, not the citizens.
		GameObject.Destroy(this);
	}

	public CitizenAction _action
	{
		get {return action;}
	}

	/// <summary>
	/// Region population includes the creator. Too few citizens cancels the action at once, and a
	/// maximum of 1 starts it without asking anyone.
	/// </summary>
	public void SendRequests()
	{
		int count = region.regionPopulation.Count;
		
		if ( count < action.citizenCount_Range.x)
		{
			action.SendRequestError( CitizenActionRequestError.MINIMUM_CITIZENS);
			ActionComplete( false);
			return;
		}
		
		if ( action.citizenCount_Range.y == 1)
		{
			StartAction();
			return;
		}
		
		for ( int i = 0; i < count; i++)
		{
			Citizen citizen = region.regionPopulation[i];
			if ( citizen != action.creator)
			{
				citizen.ReceiveActionRequest( this);
			}
		}
		
		requestTimeoutIn = REQUEST_TIMEOUT;
	}
	
	void Update()
	{
		float deltaTime = Time.deltaTime;
		
		if ( destroyAllActions)
		{
			GameObject.Destroy( this);
			return;
		}
		
		if ( requestTimeoutIn > 0.0)
		{
			// The action starts as soon as the count reaches the maximum. If the rounds run out, it
			// starts with those who joined when the minimum was met, and is cancelled otherwise.
			// For example, retries 2 allows up to 7.5 seconds.
			if ( action.confirmedCitizens.Count == action.citizenCount_Range.y)
			{
				StartAction();
				// A negative value stops the countdown branch.
				requestTimeoutIn = -1.0f; //This means we're locked, we've got our citizens.
				return;
			}
			
			requestTimeoutIn = Mathf.Max( requestTimeoutIn - deltaTime, 0.0f);
			if ( requestTimeoutIn == 0.0f)
			{
				if (action.retries > 0)
				{
					action.retries--;
					requestTimeoutIn = REQUEST_TIMEOUT;
				}
				else if (action.confirmedCitizens.Count >= action.citizenCount_Range.x)
				{
					StartAction();
					requestTimeoutIn = -1.0f;
				}
				else
				{
					action.SendRequestError( CitizenActionRequestError.TIMEOUT);
					requestTimeoutIn = -1.0f; //This means we're locked, time to die without trying again
					CancelAction();
				}
			}
		}
		else if ( requestTimeoutIn == 0.0f)
		{
			requestTimeoutIn = -1.0f; //this allows this Time.deltaTime recursive loop to be "disabled"
		}
	}
	
	public bool ConfirmRequest( Citizen ctzn)
	{
		if ( action.confirmedCitizens.Count == action.citizenCount_Range.y)
		{
			return false;
		}
		
		action.confirmedCitizens.Add( ctzn);
		return true;
	}

	void StartAction()
	{
		Citizen creator = action.creator;
		for ( int i = 0; i < action.confirmedCitizens.Count; i++)
		{
			Citizen ctzn = action.confirmedCitizens[i];
			if ( ctzn == creator)
			{
				ctzn.controller.PerformAction(action.action.ToString());
			}
			else
			{
				// Joining citizens play a random reaction from causality, so causality must be
				// non-empty whenever others join.
				ctzn.controller.PerformAction(action.causality[MathUtils.Rand( action.causality.Count)].ToString());
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// Carries out a citizen's actions: plays each action's animation, starts the handler of an action
/// that needs other citizens, and walks walkers along a path of their region.
/// </summary>
public class CitizenController : TOEMonoBehavior
{
	/// <summary>
	/// The city's culture, taken up by citizens that are not human men (SetupCultureInfo); an
	/// action that requires another culture is not performed by them.
	/// </summary>
	private CITIZEN_CITY_TYPE_REQ cultureType = CITIZEN_CITY_TYPE_REQ.NONE;
	private Citizen ctzn;
	private bool wantsWalk;
	private float enterScreenIn = -1f;

	void Awake()
	{
		ctzn = GetComponent<Citizen>();
	}

	public void SetupCultureInfo()
	{
		cultureType = CitizenManager.instance.currentCityType;
	}

	public Camera getTheCamera()
	{
		return Camera.main;
	}

	/// <summary>
	/// The creator of an action for more than one citizen sends its requests first; the handler
	/// calls back here once enough citizens have joined. Walking actions ask the region for a path
	/// until one is given.
	/// </summary>
	public void PerformAction(string action)
	{
		CitizenActionInfo info = getGameData().citizenDataManager.GetCitizenActionInfo(action);
		if (info == null)
		{
			Debug.Log("Couldn't find action data for " + action);
			return;
		}
		if (info.requiredCityType != CITIZEN_CITY_TYPE_REQ.NONE && cultureType != CITIZEN_CITY_TYPE_REQ.NONE && info.requiredCityType != cultureType)
		{
			return;
		}

		CitizenAction current = ctzn.currentAction;
		if (current != null && current.creator == ctzn && current.handler == null && current.citizenCount_Range.y > 1 && current.action == info.action)
		{
			ctzn.region.BuildActionHandler(current).SendRequests();
			return;
		}

		Animation anim = GetComponentInChildren<Animation>();
		if (anim != null && !string.IsNullOrEmpty(info.animationName))
		{
			anim.Play(info.animationName);
		}

		if (info.action == CITIZEN_ACTION.WALKING || info.action == CITIZEN_ACTION.WALKING_ARMED)
		{
			wantsWalk = true;
		}
		else
		{
			ctzn.isOnScreen = true;
		}
	}

	void Update()
	{
		if (wantsWalk)
		{
			RequestWalk();
		}
		if (enterScreenIn >= 0)
		{
			enterScreenIn -= Time.deltaTime;
			if (enterScreenIn < 0)
			{
				ctzn.isOnScreen = true;
			}
		}
	}

	/// <summary>
	/// The region hands out paths a few seconds apart, so a walker keeps asking until it gets one;
	/// a citizen taken out of its region meanwhile stops asking.
	/// </summary>
	private void RequestWalk()
	{
		PokkaFlight flight;
		float timeToEnterScene;
		if (ctzn.region == null || !ctzn.region.WalkPathRequest(ctzn, out flight, out timeToEnterScene))
		{
			wantsWalk = false;
			return;
		}
		if (flight == null)
		{
			return;
		}
		wantsWalk = false;
		flight.speed = ctzn.regionPosition.walkSpeed;
		flight.flightComplete = WalkEnded;
		enterScreenIn = timeToEnterScene;
	}

	private void WalkEnded()
	{
		enterScreenIn = -1f;
		ctzn.DestroyCurrentAction();
		ctzn.region.WalkCompleted(ctzn);
	}
}

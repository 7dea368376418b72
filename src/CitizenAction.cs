/*
 * Describes one action: its kind, the actions other participants may perform in response, the
 * minimum and maximum number of participants, and who has joined. Its creator builds it,
 * LoadAction copies values from CitizenActionInfo, and BuildAction starts the creator's action by
 * its enum name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CitizenAction
{
	public CITIZEN_ACTION action;
	public List<CITIZEN_ACTION> causality;
	public Vector2 citizenCount_Range;//x = minimum y = max
	public Citizen creator;
	public List<Citizen> confirmedCitizens;
	public CitizenActionHandler handler;
	public int retries;
	public float duration = -1.0f;
	public string animName;
	public CITIZEN_CITY_TYPE_REQ requiredCityType;

	public CitizenAction( Citizen creator)
	{
		action = CITIZEN_ACTION.IDLE;
		citizenCount_Range = new Vector2(1.0f, 1.0f);
		this.creator = creator;
		// The creator counts as the first participant, so the count starts at 1.
		confirmedCitizens = new List<Citizen>(){creator};
		retries = 0;
		animName = string.Empty;
		requiredCityType = CITIZEN_CITY_TYPE_REQ.NONE;
		handler = null;
	}

	public void LoadAction( CitizenActionInfo info)
	{
		action = info.action;
		// A copy, so later changes do not reach the info's list.
		causality = new List<CITIZEN_ACTION>( info.causality);
		citizenCount_Range.x = info.citizenCount_min;
		citizenCount_Range.y = info.citizenCount_max;
		animName = info.animationName;
		requiredCityType = info.requiredCityType;
	}

	public void BuildAction()
	{
		creator.controller.PerformAction(action.ToString());
	}

	public void SendRequestError( CitizenActionRequestError error)
	{
		creator.ActionRequestError( this, error);
	}

	public static CITIZEN_ACTION getEnum( string invalue)
	{
		// Enum.Parse is case-sensitive here and throws for a name that isn't a CITIZEN_ACTION
		// member.
		return (CITIZEN_ACTION)Enum.Parse( typeof(CITIZEN_ACTION), invalue);
	}
}

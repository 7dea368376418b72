using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The citizens' data: actions, thoughts and body parts, read from their sheets on first use.
/// </summary>
public class CitizenDataManager
{
	private CitizenActionInfo[] actionData;
	private CitizenThoughtInfo[] thoughtData;
	private BuildCitizenManager builder;

	/// <summary>The action row whose name, upper-cased with '_' for ' ', is the action (e.g. "WALKING_ARMED"); or null.</summary>
	public CitizenActionInfo GetCitizenActionInfo(string action)
	{
		if (actionData == null)
			actionData = GameDataManager.makeRows<CitizenActionInfo>("citizenActions");
		foreach (CitizenActionInfo info in actionData)
		{
			if (info.action.ToString() == action) return info;
		}
		return null;
	}

	/// <summary>The thoughts-sheet row of a CITIZEN_THOUGHT name (any case), or null.</summary>
	public CitizenThoughtInfo GetCitizenThoughtInfo(string thought)
	{
		if (thoughtData == null)
			thoughtData = GameDataManager.makeRows<CitizenThoughtInfo>("thoughts");
		foreach (CitizenThoughtInfo info in thoughtData)
		{
			if (info.name.ToUpper() == thought.ToUpper()) return info;
		}
		return null;
	}

	/// <summary>The body parts of the citizenBuild sheet.</summary>
	public BuildCitizenManager getCitizenBuilder()
	{
		if (builder == null)
		{
			builder = new BuildCitizenManager();
			builder.MakeCitizenData(GameDataManager.loadSheet("citizenBuild"));
		}
		return builder;
	}
}

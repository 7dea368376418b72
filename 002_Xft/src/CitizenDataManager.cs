using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The citizens' data: actions, thoughts, body parts and names, read from their sheets.
/// </summary>
public class CitizenDataManager
{
	public BuildCitizenManager citizenBuilder;
	public CitizenThoughtInfo[] thoughtData;
	private CitizenActionInfo[] actionData;
	private ArrayList names;

	public CitizenDataManager()
	{
		citizenBuilder = new BuildCitizenManager();
		citizenBuilder.MakeCitizenData(GameDataManager.loadSheet("citizenBuild"));
		thoughtData = GameDataManager.makeRows<CitizenThoughtInfo>("thoughts");
		names = GameDataManager.loadSheet("citizenNames");
	}

	/// <summary>The action row whose name, upper-cased with '_' for ' ', is the action (e.g. "WALKING_ARMED"); or null.</summary>
	public CitizenActionInfo GetCitizenActionInfo(string action)
	{
		// Read on first use: the rows' city types are parsed by CitizenManager.
		if (actionData == null)
			actionData = GameDataManager.makeRows<CitizenActionInfo>("citizenActions");
		foreach (CitizenActionInfo info in actionData)
		{
			if (info.action.ToString() == action) return info;
		}
		return null;
	}

	/// <summary>A random name of the citizen-names sheet for "Male" or "Female" (any case).</summary>
	public string getRandomName(string gender)
	{
		List<string> matching = new List<string>();
		for (int i = 1; i < names.Count; i++)
		{
			ArrayList row = names[i] as ArrayList;
			if (((string)row[1]).ToLower() == gender.ToLower()) matching.Add((string)row[0]);
		}
		return matching[UnityEngine.Random.Range(0, matching.Count)];
	}
}

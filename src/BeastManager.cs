using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mobs the player has met, with their counts.
/// </summary>
[Serializable]
public class BeastManager
{
	public Dictionary<string, MobBestiaryData> beasts = new Dictionary<string, MobBestiaryData>();

	public bool ownsBeast(string name)
	{
		return beasts.ContainsKey(name);
	}

	/// <summary>The counts of a mob; a new entry when create is set, else null for an unmet mob.</summary>
	public MobBestiaryData getBeast(string name, bool create)
	{
		if (!beasts.ContainsKey(name))
		{
			if (!create) return null;
			beasts[name] = new MobBestiaryData();
		}
		return beasts[name];
	}

	public int beastCount()
	{
		return beasts.Count;
	}
}

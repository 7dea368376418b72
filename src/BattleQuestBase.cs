using System;
using UnityEngine;

/// <summary>
/// A battle quest. The quest reads its goal from a "a:b:c" string and counts the battle's actions
/// of its kind (questAction) towards it. The base has no goal: it parses nothing and is never done.
/// </summary>
public class BattleQuestBase : MonoBehaviour
{
	public BATTLE_QUEST_ACTIONS questAction;

	/// <summary>Counts one action; true once the goal is reached.</summary>
	public virtual bool performQuestAction(params object[] args)
	{
		return false;
	}

	/// <summary>Reads the goal; false on a malformed string.</summary>
	public virtual bool initFromString(string parms)
	{
		return false;
	}
}

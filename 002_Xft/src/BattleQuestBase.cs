using System;
using UnityEngine;

public class BattleQuestBase : MonoBehaviour
{
	public BATTLE_QUEST_ACTIONS questAction;
	public virtual bool performQuestAction(params object[] args) { throw new NotImplementedException(); }
	public virtual bool initFromString(string parms) { throw new NotImplementedException(); }
}

using System;
using UnityEngine;

public class QuestManager
{
	public void questAction(BATTLE_QUEST_ACTIONS action, params object[] args) { throw new NotImplementedException(); }
}

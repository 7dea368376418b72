using System;
using UnityEngine;

/// <summary>
/// The level's battle quest: adds the quest component named by the level's quest row, shows it on
/// the quest banner, times it, hands it the battle's actions of its kind, and pays the reward when
/// it is done (or shows the failure on time-out).
/// </summary>
public class QuestManager : TOEMonoBehavior
{
	public UIQuestManager questUI;
	public BattleQuestInfo currentQuest { get; private set; }
	public BattleQuestBase quest { get; private set; }
	public bool isQuestOver { get; private set; }
	private float timeLeft;

	void Start()
	{
		BattleLevel bl = BattleFieldLogic.instance.battleLevel;
		currentQuest = (bl == null) ? null : findQuest(bl.level);
		if(currentQuest == null)
		{
			questUI.setData(null);
			return;
		}
		quest = gameObject.AddComponent(currentQuest.questClass) as BattleQuestBase;
		if(quest == null || !quest.initFromString(currentQuest.questParams))
		{
			Debug.Log("Bad quest " + currentQuest.name + ": " + currentQuest.questClass + " " + currentQuest.questParams);
			quest = null;
			questUI.setData(null);
			return;
		}
		timeLeft = currentQuest.timeLimit;
		questUI.setData(currentQuest);
	}

	BattleQuestInfo findQuest(int level)
	{
		throw new NotImplementedException();
	}

	/// <summary>A time limit of 0 or less gives the quest all the battle.</summary>
	void Update()
	{
		if(quest == null || isQuestOver || isGamePaused || currentQuest.timeLimit <= 0)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		questUI.updatePctTimeRemaining(Mathf.Max(0, timeLeft / currentQuest.timeLimit));
		if(timeLeft <= 0)
		{
			isQuestOver = true;
			Debug.Log("Quest failed: " + currentQuest.name);
			questUI.questOver(false);
		}
	}

	public void questAction(BATTLE_QUEST_ACTIONS action, params object[] args)
	{
		if(quest == null || isQuestOver || quest.questAction != action || !quest.performQuestAction(args))
		{
			return;
		}
		isQuestOver = true;
		string res = currentQuest.rewardResource;
		int amount = currentQuest.rewardAmount;
		PlayerInfo pi = getPlayerData();
		string r = res.ToLower();
		if(r == "triads")
		{
			pi.triadsOwned += amount;
			pi.totalTriads += amount;
		}
		else if(r == "food")
		{
			pi.foodOwned += amount;
		}
		else if(r == "ore")
		{
			pi.oreOwned += amount;
		}
		else if(r == "wood")
		{
			pi.woodOwned += amount;
		}
		Debug.Log("Quest complete: " + currentQuest.name + " +" + amount + " " + res);
		questUI.questOver(true, res, amount);
	}
}

using UnityEngine;

/// <summary>
/// The level's battle quest: adds the quest component named by the level's quest row, shows it on
/// the quest banner, times it, hands it the battle's actions of its kind, and pays the reward (triads)
/// when it is done (or shows the failure on time-out).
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
		if(quest == null || !quest.initFromString(currentQuest.initString))
		{
			Debug.Log("Bad quest " + currentQuest.name + ": " + currentQuest.questClass + " " + currentQuest.initString);
			quest = null;
			questUI.setData(null);
			return;
		}
		timeLeft = currentQuest.timeLimit;
		questUI.setData(currentQuest);
	}

	/// <summary>The quests take turns: level n has row (n - 1) of the quests sheet, round again.</summary>
	BattleQuestInfo findQuest(int level)
	{
		BattleQuestInfo[] quests = getGameData().questData;
		return (quests == null || quests.Length == 0) ? null : quests[(level - 1) % quests.Length];
	}

	/// <summary>A time limit of 0 or less gives the quest all the battle.</summary>
	void Update()
	{
		if(quest == null || isQuestOver || isGamePaused || currentQuest.timeLimit <= 0 || BattleFieldLogic.instance.isLevelOver)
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
		if(quest == null || isQuestOver || BattleFieldLogic.instance.isLevelOver || quest.questAction != action || !quest.performQuestAction(args))
		{
			return;
		}
		isQuestOver = true;
		getPlayerData().earnTriads(currentQuest.reward);
		Debug.Log("Quest complete: " + currentQuest.name + " +" + currentQuest.reward + " Triads");
		questUI.questOver(true, "Triads", currentQuest.reward);
	}
}

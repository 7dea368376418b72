/*
 * Quest goal that adds up health changes passed in as numeric strings. It reports completion once
 * the total reaches a target parsed by initFromString.
 */
using UnityEngine;

public class HealthChangeQuest : BattleQuestBase
{
  public int useGoalMax;
  public int useGoalCurrent;

  private void Start()
  {
    this.useGoalCurrent = 0;
    this.questAction = BATTLE_QUEST_ACTIONS.HEALTH_CHANGE;
  }

  private void Update()
  {
  }

  public override bool performQuestAction(params object[] args)
  {
    bool goalReached = false;
    // Only a single string argument counts; anything else returns false and leaves the total
    // unchanged.
    if (args.Length == 1 && args[0] is string)
      goalReached = this.changeValue(args[0] as string);
    return goalReached;
  }

  /// <summary>
  /// Every change is added to the total, and a negative goal flips the test: with goal -50,
  /// changes of -20 and -30 complete it at -50.
  /// </summary>
  public bool changeValue(string val)
  {
    if (val == null)
      return false;
    try
    {
      // A string that is not an integer is swallowed and leaves the total unchanged, but the goal
      // is still tested.
      this.useGoalCurrent += int.Parse(val);
    }
    catch
    {
    }
    bool goalReached = this.useGoalCurrent >= this.useGoalMax;
    if (this.useGoalMax < 0)
      goalReached = this.useGoalCurrent <= this.useGoalMax;
    return goalReached;
  }

  public override bool initFromString(string parms)
  {
    bool parsed = false;
    Debug.Log("INIT FROM STRING..." + parms);
    try
    {
      // The goal is the whole parameter string read as one integer; on a parse error, false is
      // returned and the old goal stays.
      this.useGoalMax = int.Parse(parms);
      parsed = true;
    }
    catch
    {
      return false;
    }
    Debug.Log(this.useGoalMax.ToString() + " " + parsed);
    return parsed;
  }
}

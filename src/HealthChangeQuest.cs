using UnityEngine;

/// <summary>
/// Tracks a running total of health changes against a goal read from text.
/// </summary>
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
    bool flag = false;
    if (args.Length == 1 && args[0] is string)
      flag = this.changeValue(args[0] as string);
    return flag;
  }

  /// <summary>
  /// The total only grows with positive changes, so a negative goal flips the test: with goal -50,
  /// changes of -20 and -30 complete it at -50.
  /// </summary>
  public bool changeValue(string val)
  {
    if (val == null)
      return false;
    try
    {
      // Text that will not parse leaves the total unchanged, but the goal is still checked.
      this.useGoalCurrent += int.Parse(val);
    }
    catch
    {
    }
    bool flag = this.useGoalCurrent >= this.useGoalMax;
    if (this.useGoalMax < 0)
      flag = this.useGoalCurrent <= this.useGoalMax;
    return flag;
  }

  public override bool initFromString(string parms)
  {
    bool flag = false;
    Debug.Log((object) ("INIT FROM STRING..." + parms));
    try
    {
      this.useGoalMax = int.Parse(parms);
      flag = true;
    }
    catch
    {
      return false;
    }
    Debug.Log((object) (this.useGoalMax.ToString() + " " + (object) flag));
    return flag;
  }
}

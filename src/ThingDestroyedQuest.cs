/// <summary>
/// Quest goal that adds destroyed counts for one named thing until the total reaches a goal parsed
/// from a thing:count string.
/// </summary>
public class ThingDestroyedQuest : BattleQuestBase
{
  public string thingName;
  public int useGoalMax;
  public int useGoalCurrent;

  private void Start()
  {
    this.useGoalCurrent = 0;
    this.questAction = BATTLE_QUEST_ACTIONS.THING_DESTROYED;
  }

  private void Update()
  {
  }

  public override bool performQuestAction(params object[] args)
  {
    bool goalMet = false;
    // Needs at least two arguments with a string first; the second is unboxed as an int count.
    if (args.Length > 1 && args[0] is string)
      goalMet = this.checkThing(args[0] as string, (int) args[1]);
    return goalMet;
  }

  public bool checkThing(string thing, int cnt)
  {
    if (thing == null)
      return false;
    string lower = thing.ToLower();
    // There is no wildcard here; only the exact lowercased name adds to the total.
    if (this.thingName != null && this.thingName == lower)
      this.useGoalCurrent += cnt;
    // With a goal of 0, the first call reports completion even when it names another thing.
    return this.useGoalCurrent >= this.useGoalMax;
  }

  public override bool initFromString(string parms)
  {
    bool parsed = false;
    string[] parts = parms.Split(':');
    if (parts.Length == 2)
    {
      this.thingName = parts[0];
      if (this.thingName != null)
        this.thingName = this.thingName.ToLower();
      try
      {
        this.useGoalMax = int.Parse(parts[1]);
        parsed = true;
      }
      catch
      {
        parsed = false;
      }
    }
    return parsed;
  }
}

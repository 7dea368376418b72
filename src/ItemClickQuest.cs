/// <summary>
/// Quest goal that adds picked-up quantities for one item name, or for any item when the name is *,
/// until the count reaches the goal read from a name:count string.
/// </summary>
public class ItemClickQuest : BattleQuestBase
{
  public string itemName;
  public int useGoalMax;
  public int useGoalCurrent;

  private void Start()
  {
    this.useGoalCurrent = 0;
    this.questAction = BATTLE_QUEST_ACTIONS.PICKUP_ITEM;
  }

  private void Update()
  {
  }

  public override bool performQuestAction(params object[] args)
  {
    bool goalReached = false;
    // Expects exactly two arguments, the second unboxed as an int quantity.
    if (args.Length == 2 && args[0] is string)
      goalReached = this.pickupItem(args[0] as string, (int) args[1]);
    return goalReached;
  }

  public bool pickupItem(string item, int qty)
  {
    if (item == null)
      return false;
    // Names are compared in lowercase, because initFromString lowered the stored name.
    if ((this.itemName != null && this.itemName == item.ToLower()) || this.itemName == "*")
      this.useGoalCurrent += qty;
    return this.useGoalCurrent >= this.useGoalMax;
  }

  public override bool initFromString(string parms)
  {
    bool parsed = false;
    string[] parts = parms.Split(':');
    // Strings without exactly one colon are rejected: "gem:5" parses, but "gem" and "a:b:5" do
    // not.
    if (parts.Length == 2)
    {
      this.itemName = parts[0];
      if (this.itemName != null)
        this.itemName = this.itemName.ToLower();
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

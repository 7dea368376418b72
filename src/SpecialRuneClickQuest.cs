/// <summary>
/// Quest goal that counts clicks on one rune, matched without regard to case, until a goal parsed
/// from a rune:count string is reached.
/// </summary>
public class SpecialRuneClickQuest : BattleQuestBase
{
  public string runeToClick;
  public int currClickCount;
  public int goalClickCount;

  private void Start()
  {
    this.currClickCount = 0;
    this.questAction = BATTLE_QUEST_ACTIONS.TILE_CLICK;
  }

  private void Update()
  {
  }

  public override bool performQuestAction(params object[] args)
  {
    bool questComplete = false;
    // The first argument goes through ToString, so tile values that are not strings are compared
    // by their text.
    if (args != null && args.Length >= 1)
      questComplete = this.checkTile(args[0].ToString());
    return questComplete;
  }

  public bool checkTile(string tileClicked)
  {
    // Other runes leave the count unchanged, but completion is still reported once the goal has
    // been reached.
    if (tileClicked.ToLower() == this.runeToClick)
      ++this.currClickCount;
    return this.currClickCount >= this.goalClickCount;
  }

  public override bool initFromString(string parms)
  {
    bool parsed = false;
    string[] parts = parms.Split(':');
    if (parts.Length == 2)
    {
      this.runeToClick = parts[0];
      this.runeToClick = this.runeToClick.ToLower();
      try
      {
        this.goalClickCount = int.Parse(parts[1]);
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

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
    bool flag = false;
    if (args != null && args.Length >= 1)
      flag = this.checkTile(args[0].ToString());
    return flag;
  }

  /// <summary>
  /// runeToClick is lowercased at init, so the clicked tile text is lowercased to match. There is
  /// no "*" wildcard here.
  /// </summary>
  public bool checkTile(string tileClicked)
  {
    if (tileClicked.ToLower() == this.runeToClick)
      ++this.currClickCount;
    return this.currClickCount >= this.goalClickCount;
  }

  /// <summary>
  /// Expects exactly "rune:clicks", for example "bomb:5"; any other shape returns false.
  /// </summary>
  public override bool initFromString(string parms)
  {
    bool flag = false;
    string[] strArray = parms.Split(':');
    if (strArray.Length == 2)
    {
      this.runeToClick = strArray[0].ToString();
      this.runeToClick = this.runeToClick.ToLower();
      try
      {
        this.goalClickCount = int.Parse(strArray[1]);
        flag = true;
      }
      catch
      {
        flag = false;
      }
    }
    return flag;
  }
}

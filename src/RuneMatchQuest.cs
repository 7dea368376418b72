using UnityEngine;

public class RuneMatchQuest : BattleQuestBase
{
  public string runeValue;
  public int matchesCount;
  public int matchesCurrent;
  public int runeCountPerPatch;
  public bool consecutive;

  private void Start()
  {
    this.questAction = BATTLE_QUEST_ACTIONS.TILE_MATCH;
    this.matchesCurrent = 0;
  }

  private void Update()
  {
  }

  public override bool performQuestAction(params object[] args)
  {
    bool flag = false;
    if (args != null && args.Length == 1)
    {
      MatchedTileGroup inGroup = args[0] as MatchedTileGroup;
      if (inGroup != null)
        flag = this.checkMatchGroup(inGroup);
    }
    return flag;
  }

  /// <summary>
  /// Only player-made matches count. A match of the wanted rune adds one only when its size equals
  /// runeCountPerPatch, or at any size when that is -1.
  /// </summary>
  public bool checkMatchGroup(MatchedTileGroup tileGroup)
  {
    bool flag = false;
    if (tileGroup.playerMatchedGroup)
    {
      string str = tileGroup.groupValue.ToLower();
      if (str == this.runeValue.ToLower() || this.runeValue == "*")
      {
        if (tileGroup.getAllCount() == this.runeCountPerPatch || this.runeCountPerPatch == -1)
          ++this.matchesCurrent;
        else if (this.consecutive)
          this.matchesCurrent = 0;
        flag = this.matchesCurrent >= this.matchesCount;
      }
      else if (this.consecutive)
      {
        flag = false;
        this.matchesCurrent = 0;
      }
    }
    return flag;
  }

  /// <summary>
  /// Expects "rune:size:matches[:consecutive]", for example "fire:4:3:1" for three 4-tile fire
  /// matches in a row. A size of "*" accepts any group size.
  /// </summary>
  public override bool initFromString(string parms)
  {
    bool flag = false;
    string[] strArray = parms.Split(':');
    if (strArray.Length >= 3)
    {
      this.runeValue = strArray[0];
      this.runeValue = this.runeValue.ToLower();
      if (strArray[1].ToString() == "*")
      {
        this.runeCountPerPatch = -1;
      }
      else
      {
        try
        {
          this.runeCountPerPatch = int.Parse(strArray[1]);
        }
        catch
        {
          Debug.Log((object) "Could not parse RUNE COUNT MATCH REQUIREMENT");
          return false;
        }
      }
      try
      {
        this.matchesCount = int.Parse(strArray[2]);
        flag = true;
      }
      catch
      {
        return false;
      }
      if (strArray.Length >= 4)
      {
        try
        {
          // Any nonzero integer turns consecutive mode on.
          this.consecutive = int.Parse(strArray[3]) != 0;
        }
        catch
        {
          return false;
        }
      }
    }
    return flag;
  }
}

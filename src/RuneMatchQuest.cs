/*
 * Quest goal that counts player-made tile matches of a given rune, optionally only groups of an
 * exact size. In consecutive mode, any other player match resets the count. initFromString reads
 * rune:size:count with an optional fourth field for consecutive; * as the rune or the size matches
 * any value.
 */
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
    bool questComplete = false;
    if (args != null && args.Length == 1)
    {
      MatchedTileGroup inGroup = args[0] as MatchedTileGroup;
      if (inGroup != null)
        questComplete = this.checkMatchGroup(inGroup);
    }
    return questComplete;
  }

  public bool checkMatchGroup(MatchedTileGroup tileGroup)
  {
    bool questComplete = false;
    // Matches not made by the player are ignored entirely.
    if (tileGroup.playerMatchedGroup)
    {
      if (tileGroup.groupValue.ToLower() == this.runeValue.ToLower() || this.runeValue == "*")
      {
        // With size 3 and consecutive on, a match of 4 of the rune resets matchesCurrent to 0
        // instead of counting.
        if (tileGroup.getAllCount() == this.runeCountPerPatch || this.runeCountPerPatch == -1)
          ++this.matchesCurrent;
        else if (this.consecutive)
          this.matchesCurrent = 0;
        // Completion is reported only on a matching-rune call; a wrong rune returns false even if
        // the count already met the goal.
        questComplete = this.matchesCurrent >= this.matchesCount;
      }
      else if (this.consecutive)
      {
        questComplete = false;
        this.matchesCurrent = 0;
      }
    }
    return questComplete;
  }

  public override bool initFromString(string parms)
  {
    bool parsed = false;
    string[] parts = parms.Split(':');
    if (parts.Length >= 3)
    {
      this.runeValue = parts[0];
      this.runeValue = this.runeValue.ToLower();
      if (parts[1] == "*")
      {
        // -1 marks "any group size" for checkMatchGroup.
        this.runeCountPerPatch = -1;
      }
      else
      {
        try
        {
          this.runeCountPerPatch = int.Parse(parts[1]);
        }
        catch
        {
          Debug.Log("Could not parse RUNE COUNT MATCH REQUIREMENT");
          return false;
        }
      }
      try
      {
        this.matchesCount = int.Parse(parts[2]);
        parsed = true;
      }
      catch
      {
        return false;
      }
      // Any nonzero fourth field turns consecutive on; without a fourth field, consecutive keeps
      // its previous value.
      if (parts.Length >= 4)
      {
        try
        {
          this.consecutive = int.Parse(parts[3]) != 0;
        }
        catch
        {
          return false;
        }
      }
    }
    return parsed;
  }
}

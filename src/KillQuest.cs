/// <summary>
/// Quest goal that counts kills of a named mob, or of any mob with *, optionally only kills by a
/// set damage type, until a target is reached. initFromString reads name:count:how, where how is
/// gear, troop, missile, or * for any type.
/// </summary>
public class KillQuest : BattleQuestBase
{
  public string mobName;
  public int currKillCount;
  public int killGoal;
  public MOB_DAMAGE_TYPES killedHow;

  private void Start()
  {
    this.questAction = BATTLE_QUEST_ACTIONS.KILL;
    this.currKillCount = 0;
  }

  private void Update()
  {
  }

  public override bool performQuestAction(params object[] args)
  {
    bool goalReached = false;
    // The second argument is unboxed as an int and cast to the damage type.
    if (args != null && args.Length >= 2)
      goalReached = this.killMob(args[0] as MobInfo, (MOB_DAMAGE_TYPES) (int) args[1]);
    return goalReached;
  }

  public bool killMob(MobInfo mob, MOB_DAMAGE_TYPES damageType)
  {
    if (mob == null)
      return false;
    // mobName was lowered at init, so the comparison ignores case; NONE in killedHow accepts any
    // damage type.
    if ((mob.name.ToLower() == this.mobName || this.mobName == "*") && (this.killedHow == MOB_DAMAGE_TYPES.NONE || this.killedHow == damageType))
      ++this.currKillCount;
    return this.currKillCount >= this.killGoal;
  }

  public override bool initFromString(string parms)
  {
    bool parsed = false;
    string[] parts = parms.Split(':');
    if (parts.Length == 3)
    {
      this.mobName = parts[0];
      this.mobName = this.mobName.ToLower();
      string how = parts[2];
      // An unrecognised how string leaves killedHow at its previous value.
      if (how == "gear")
        this.killedHow = MOB_DAMAGE_TYPES.GEAR;
      else if (how == "troop")
        this.killedHow = MOB_DAMAGE_TYPES.TROOP;
      else if (how == "*")
        this.killedHow = MOB_DAMAGE_TYPES.NONE;
      else if (how == "missile")
        this.killedHow = MOB_DAMAGE_TYPES.MISSILE;
      try
      {
        // The name and the damage type are stored before the count is parsed, so a bad count still
        // changes them.
        this.killGoal = int.Parse(parts[1]);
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

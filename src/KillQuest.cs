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
    bool flag = false;
    // args[1] must be a boxed int; it is unboxed before the cast to the damage type.
    if (args != null && args.Length >= 2)
      flag = this.killMob(args[0] as MobInfo, (MOB_DAMAGE_TYPES) (int) args[1]);
    return flag;
  }

  public bool killMob(MobInfo mob, MOB_DAMAGE_TYPES damageType)
  {
    if (mob == null)
      return false;
    // Names compare lowercased; "*" matches any mob, and killedHow NONE accepts any damage type.
    if ((mob.name.ToLower() == this.mobName || this.mobName == "*") && (this.killedHow == MOB_DAMAGE_TYPES.NONE || this.killedHow == damageType))
      ++this.currKillCount;
    return this.currKillCount >= this.killGoal;
  }

  /// <summary>
  /// Expects exactly "mob:count:how", for example "goblin:10:gear". An unrecognised how leaves
  /// killedHow unchanged while the count still parses.
  /// </summary>
  public override bool initFromString(string parms)
  {
    bool flag = false;
    string[] strArray = parms.Split(':');
    if (strArray.Length == 3)
    {
      this.mobName = strArray[0];
      this.mobName = this.mobName.ToLower();
      string str = strArray[2];
      if (str == "gear")
        this.killedHow = MOB_DAMAGE_TYPES.GEAR;
      else if (str == "troop")
        this.killedHow = MOB_DAMAGE_TYPES.TROOP;
      else if (str == "*")
        this.killedHow = MOB_DAMAGE_TYPES.NONE;
      else if (str == "missile")
        this.killedHow = MOB_DAMAGE_TYPES.MISSILE;
      try
      {
        this.killGoal = int.Parse(strArray[1]);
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

/// <summary>
/// Shows a mob's name and description on a panel and appends the player's bestiary counts when a
/// record exists. The panel is hidden with alpha 0 at start and again by noZoom.
/// </summary>
public class BestiaryHUDController : TOEMonoBehavior
{
  public UILabel MobName;
  public UILabel MobDesc;
  public UIPanel MobInfoPanel;

  private void Start()
  {
    this.MobInfoPanel.alpha = 0.0f;
  }

  private void Update()
  {
  }

  public void noZoom()
  {
    this.MobInfoPanel.alpha = 0.0f;
  }

  public void setMobData(MobInfo mi)
  {
    this.MobInfoPanel.alpha = 1f;
    if (mi != null)
    {
      this.MobName.text = mi.name;
      string str = mi.description;
      // getBeast is called with false; when it returns null, only the description is shown.
      MobBestiaryData beast = this.getPlayerData().bestiary.getBeast(mi.name, false);
      if (beast != null)
      {
        str += "\n\nMob Spawns: " + beast.spawnCount;
        str += "\nMob Kills: " + beast.beastKills;
        str += "\nScrolls Found: " + beast.scrollsFound;
        str += "\nTower Damage: " + beast.totalTowerDamage;
      }
      this.MobDesc.text = str;
    }
    else
    {
      this.MobName.text = "NULL MOB!";
      this.MobDesc.text = "If you're reading this, something is wrong with the MOB Data!";
    }
  }
}

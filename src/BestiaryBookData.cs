/*
 * Sorts mobs that can drop a scroll into a minion list and a boss list, and maps 1-based page
 * numbers onto them, minions first, twelve per page. setData must run before either lookup,
 * because the page counts and totalPages are set there. Pages 1 through minionPageCount read the
 * minion list. Later pages read the boss list from its first entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class BestiaryBookData
{
  private float mobsPerpage = 12f;
  private List<MobInfo> bossList;
  private List<MobInfo> minionList;
  private PlayerInfo playerData;
  private int minionPageCount;
  private int bossPageCount;
  public int totalPages;

  public BestiaryBookData()
  {
    this.bossList = new List<MobInfo>();
    this.minionList = new List<MobInfo>();
    this.totalPages = 0;
  }

  public void setData(MobInfo[] mobs, PlayerInfo inPlayerData)
  {
    this.playerData = inPlayerData;
    for (int index = 0; index < mobs.Length; ++index)
    {
      MobInfo inmob = mobs[index];
      if (inmob != null && inmob.canDropScroll)
      {
        if (inmob.isBoss)
          this.bossList.Add(inmob);
        else
          this.minionList.Add(inmob);
      }
    }
    // Float division before the ceiling: 13 minions / 12 gives 2 pages, and an empty list gives 0.
    this.minionPageCount = Mathf.CeilToInt(this.minionList.Count / this.mobsPerpage);
    this.bossPageCount = Mathf.CeilToInt(this.bossList.Count / this.mobsPerpage);
    this.totalPages = this.bossPageCount + this.minionPageCount;
  }

  public List<MobInfo> getMobsOnPage(int pageNdx)
  {
    List<MobInfo> mobInfoList;
    // With 2 minion pages, page 3 takes the else branch and becomes boss index 3 - (2 + 1) = 0.
    if (pageNdx <= this.minionPageCount)
    {
      mobInfoList = this.minionList;
      --pageNdx;
    }
    else
    {
      mobInfoList = this.bossList;
      pageNdx -= this.minionPageCount + 1;
    }
    List<MobInfo> pageMobs = new List<MobInfo>();
    int first = pageNdx * (int) this.mobsPerpage;
    int end = first + (int) this.mobsPerpage;
    // Clamps the last page: with 13 minions, page 2 covers indices 12 to 13, so it holds one mob.
    if (end > mobInfoList.Count)
      end = mobInfoList.Count;
    for (int index = first; index < end; ++index)
      pageMobs.Add(mobInfoList[index]);
    return pageMobs;
  }

  public MobInfo getMobOnPage(int pageNdx, int offset)
  {
    // Page 0 passes this test, but it maps to index -12 + offset, which the bounds check below
    // rejects.
    if (pageNdx < 0 || pageNdx > this.totalPages || (offset < 0 || offset >= this.mobsPerpage))
      return null;
    List<MobInfo> mobInfoList;
    if (pageNdx <= this.minionPageCount)
    {
      mobInfoList = this.minionList;
      --pageNdx;
    }
    else
    {
      mobInfoList = this.bossList;
      pageNdx -= this.minionPageCount + 1;
    }
    int index = pageNdx * (int) this.mobsPerpage + offset;
    if (index < mobInfoList.Count && index >= 0)
      return mobInfoList[index];
    return null;
  }
}

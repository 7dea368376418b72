/*
 * Holds mob definitions built from spreadsheet rows, plus small data records for player policies,
 * city culture and research. makeMobData walks the rows, lets the inherited fromArrayList fill
 * each MobInfo, and keeps only enabled, properly named mobs; setString and setNumber map column
 * indexes to fields. Defaults set in the constructor stay whenever a column is skipped or
 * rejected. clone copies a template so each spawned mob can be levelled and damaged on its own.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MobInfo : InfoBase
{
    public int level;
    public float currentHP;
    public int maxHP;
    public string resists;
    public int moveSpeed;
    public bool isBoss;
    public int minLevel;
    public int maxLevel;
    public int damage;
    public float damageDelay;
    public string prefabName;
    public int[] nameXY;
    public string cardSpriteName;
    public bool canDropScroll;
    public string achievementKey;
    public string bossVictoryMsg;
    public string bossDefeatMsg;
    public string mobDeathSFX;

    public MobInfo()
    {
        resists = string.Empty;
        level = -1;
        name = "Unnamed Mob";
        moveSpeed = 1;
        maxHP = 1;
        currentHP = 1;
        moveSpeed = 1;
        minLevel = -1;
        maxLevel = -1;
        damage = 1;
        isBoss = false;
        damageDelay = 2;
        prefabName = string.Empty;
        mobDeathSFX = string.Empty;
    }

    public void setLevel(int inLevel)
    {
        level = inLevel;
        // Integer division drops the fraction, e.g. level 23 gives 23/5 = 4.6, truncated to 4, so
        // maxHP is 14; currentHP is refilled to that value.
        maxHP = 10 + (int)((float)inLevel / 5);
        currentHP = maxHP;
    }

    public bool isDead()
    {
        // Zero or negative HP both count as dead.
        return currentHP <= 0;
    }

    // INTERFACE //
    public override void setValue(int ndx, object val)
    {
    }

    public override void setString(int ndx, string val)
    {
        if (ndx == 0)
        {
            name = val;
            // Scroll dropping is reset to true on every name set, then turned off for any name
            // containing "panicked pokka", ignoring case.
            canDropScroll = true;
            if (name.ToLower().IndexOf("panicked pokka") > -1)
            {
                canDropScroll = false;
            }
        }
        else if (ndx == 3)
        {
            description = val;
        }
        else if (ndx == 6 && val != null)
        {
            // An empty value or "none" leaves resists at its earlier value, empty by default;
            // anything else is stored lowercased for isResistant.
            if (val.Length > 0 && val.ToLower() != "none")
            {
                resists = val.ToLower();
            }
        }
        else if (ndx == 8)
        {
            prefabName = val;
            // !!!!IS IT A BOSS? (maybe)
            isBoss = val != null && val.ToLower().IndexOf("bosses") > -1;
            if (val != null)
            {
                // The card sprite is the text after the last slash, e.g. "Bosses/Ogre" gives
                // "Ogre"; a path with no slash is used whole.
                int slashIndex = val.LastIndexOf("/");
                if (slashIndex > -1)
                {
                    cardSpriteName = val.Substring(slashIndex + 1);
                }
                else
                {
                    cardSpriteName = val;
                }
            }

        }
        else if (ndx == 11)
        {
            // Expects "x,y"; only exactly two parts are parsed, otherwise nameXY keeps its earlier
            // value, and a non-integer part makes int.Parse throw.
            string[] xy = val.Split(","[0]);
            if (xy.Length == 2)
            {
                nameXY = new int[] { int.Parse(xy[0]), int.Parse(xy[1]) };
            }
        }
        else if (ndx == 12)
        {
            achievementKey = val;
        }
        else if (ndx == 13)
        {
            bossVictoryMsg = val;
        }
        else if (ndx == 14)
        {
            bossDefeatMsg = val;
        }
        else if (ndx == 15)
        {
            mobDeathSFX = val;
        }
    }

    public override void setNumber(int ndx, double val)
    {
      
        if (ndx == 1)
        {
            minLevel = (int)val;
        }
        else if (ndx == 2)
        {
            maxLevel = (int)val;
        }
        else if (ndx == 4)
        {
            moveSpeed = (int)val;
        }
        else if (ndx == 5)
        {
            maxHP = (int)val;
            currentHP = maxHP;
        }
        else if (ndx == 7)
        {
            int sheetDamage = (int)val;
            // Sheet damage of 1 or less keeps the default of 1.
            if (sheetDamage > 1)
            {
                damage = sheetDamage;
            }
        }
        else if (ndx == 9)
        {
            float delay = (float)val;
            if (delay > 0)
            {
                // The sheet value is read as milliseconds, e.g. 1500 becomes 1.5 seconds; zero or
                // negative keeps the default of 2.
                damageDelay = delay * 0.001f;
            }
        }
    }

    public MobInfo clone()
    {
        // nameXY is an array, so the clone shares the same array object with its source.
        return new MobInfo() { currentHP = currentHP, name = name, description = description,
                        maxHP = maxHP, resists = resists, moveSpeed = moveSpeed,
                        isBoss = isBoss, minLevel = minLevel, maxLevel = maxLevel,
                        damage = damage, prefabName = prefabName, achievementKey = achievementKey,
                        damageDelay = damageDelay, canDropScroll = canDropScroll,
                        level = level, nameXY = nameXY, cardSpriteName = cardSpriteName,
                        bossVictoryMsg = bossVictoryMsg, bossDefeatMsg = bossDefeatMsg,
                        mobDeathSFX = mobDeathSFX};
    }

    public string getMobType()
    {
        // Type is the first part of the prefab path
        string mtype = "Unknown";
        if (prefabName.Contains("/"))
        {
            // "Forest/Wolf" yields "Forest"; without a slash the type stays "Unknown".
            mtype = prefabName.Split("/"[0])[0];
        }
        return mtype;
    }

    public static MobInfo[] makeMobData(ArrayList inarr)
    {
        List<MobInfo> mobData = new List<MobInfo>();

        // Starts at 1, so the first row is never read as a mob.
        for (int i = 1; i < inarr.Count; i++)
        {
            ArrayList row = inarr[i] as ArrayList;
            if (row != null)
            {
                if (row == null || row[10] == null) continue;
                // Column 10 must hold a boxed double; only rows where it equals 1 are loaded.
                if ((double)row[10] == 1)
                {
                    MobInfo mi = new MobInfo();
                    mi.fromArrayList(row);
                    
                    // Rows left with an empty name, the default name, or the name "bosses" are
                    // dropped.
                    if (mi.name != string.Empty && mi.name != null && mi.name.ToLower() != "bosses" && mi.name != "Unnamed Mob")
                    {
                        mobData.Add(mi);
                    }
                }
            }
           
        }

        return mobData.ToArray();
    }

    public bool isResistant(string val)
    {
        // "all" resists everything; otherwise it is a substring match, so "fire" matches a resists
        // value of "fire,ice".
        return resists == "all" ? true : (resists.IndexOf(val.ToLower()) > -1);
    }
}


public class PlayerPolicyData
{
    public StaticPolicyAnswer playerAnswer;
    public StaticPolicyData policy;


    public PlayerPolicyData()
    {

    }
}

public class PlayerCityCultureInfo
{
    public float bonusNumber;
    public string cultureType;
    public int cultureBiasValue;

    public PlayerCityCultureInfo()
    {

    }
}

/// <summary>
/// Serializable records store a policy name with the chosen answer index, and a researched item
/// name with a numeric type.
/// </summary>
[Serializable]
public class PolicyDecision
{
    public string policyName;
    public int policyAnswer;

    public PolicyDecision()
    {

    }
}

[Serializable]
public class ResearchedItem
{
    public string itemName;
    public int type;

    public ResearchedItem()
    {

    }
}

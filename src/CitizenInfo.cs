/*
 * Reads citizen appearance rows into flat lists of body-part prefab entries and filters them. Each
 * row fills a CitizenBuildInfo through setString. Its prefabs property expands the row into one or
 * more relative paths, and BuildCitizenManager.MakeCitizenData turns each path into a
 * CitizenBodyPartInfo stored in INFO. getReducedList and getOptionsList then search INFO, so
 * MakeCitizenData must run before either of them. CitizenActionInfo is a separate row type that
 * resolves action and city-type names to enum values.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class CitizenBuildInfo : InfoBase
{
    public string bodyPart;
    public string gender;
    public string species;
    public string prefLoc;
    public string prefOpts;

    public CitizenBuildInfo() 
    {
	}
	
	/// <summary>
	/// Indexes 0 to 4 fill the five string fields in order, and any other index is ignored.
	/// </summary>
	public override void setString(int ndx, string val)
	{
		     if (ndx == 0)
            bodyPart = val;
        else if (ndx == 1)
            gender = val;
        else if (ndx == 2)
            species = val;
        else if (ndx == 3)
            prefLoc = val;
        else if (ndx == 4)
            prefOpts = val;
    }

    /// <summary>
    /// Yields one path per option, each being prefLoc with that option appended. For example,
    /// prefLoc "Heads/" with prefOpts "A,B" gives "Heads/A" and "Heads/B", while a null or empty
    /// prefOpts gives prefLoc alone.
    /// </summary>
    public string[] prefabs
    {
        get
        {
            List<string> opts = new List<string>();

            if (string.IsNullOrEmpty(prefOpts))
            {
                opts.Add(prefLoc);
            }
            else if (prefOpts.Contains(","))
            {
                string[] split = prefOpts.Split(',');
                for (int a = 0; a < split.Length; a++)
                {
                    opts.Add(prefLoc + split[a]);
                }
            }
            else
            {
                opts.Add(prefLoc + prefOpts);
            }
            
            return opts.ToArray();
        }
    }
}

public class BuildCitizenManager
{
    private static string PrefabLocation = "Prefabs/CitizensTroops/Citizens/";
    private static string BOTH_GENDERS = "both";
    private static string ALL_SPECIES = "all";

    public List<CitizenBodyPartInfo> INFO;

    public BuildCitizenManager() { }

    /// <summary>
    /// Replaces INFO, skipping the first row and any row whose first cell is null. It adds one
    /// entry per prefab option, with PrefabLocation prepended to each path.
    /// </summary>
    public void MakeCitizenData(ArrayList arrayList)
    {
        INFO = new List<CitizenBodyPartInfo>();

        for (int a = 1; a < arrayList.Count; a++)
        {
            ArrayList curArr = arrayList[a] as ArrayList;
            if (curArr[0] != null)
            {
                CitizenBuildInfo info = new CitizenBuildInfo();
                info.fromArrayList(curArr);

				CitizenBodyPartInfo data;
				string[] options = info.prefabs;
                for (int i = 0; i < options.Length; i++)
				{
					data = new CitizenBodyPartInfo();	                
	                data.BaseData(info);
	                data.prefab = PrefabLocation + options[i];
					INFO.Add(data);
				}
            }
        }
    }


    /// <summary>
    /// Filters a copy, so INFO is left unchanged. Each non-empty filter removes entries
    /// case-insensitively, but an entry whose gender is "both" or whose species is "all" passes any
    /// requested value. A null or empty argument skips that filter.
    /// </summary>
    public CitizenBodyPartInfo[] getReducedList(string bodyPart, string gender, string species)
    {
        List<CitizenBodyPartInfo> returned = new List<CitizenBodyPartInfo>(INFO.ToArray());

        if (!string.IsNullOrEmpty(bodyPart))
        {
            bodyPart = bodyPart.ToLower();
            returned.RemoveAll(obj => obj.bodyPart.ToLower() != bodyPart);
        }
        
        if (!string.IsNullOrEmpty(gender))
        {
            gender = gender.ToLower();
            returned.RemoveAll(obj => obj.gender.ToLower() != gender && obj.gender.ToLower() != BOTH_GENDERS);
        }
        
        if (!string.IsNullOrEmpty(species))
        {
            species = species.ToLower();
            returned.RemoveAll(obj => obj.species.ToLower() != species && obj.species.ToLower() != ALL_SPECIES);
        }
        
        return returned.ToArray();
    }

    /// <summary>
    /// Matches case-insensitively as a substring of the full prefab path, and that path includes
    /// PrefabLocation.
    /// </summary>
    public CitizenBodyPartInfo[] getOptionsList(string matchingText)
    {
        List<CitizenBodyPartInfo> returned = INFO.FindAll(obj => obj.prefab.ToLower().Contains(matchingText.ToLower()));

        if (returned == null)
            returned = new List<CitizenBodyPartInfo>();
        return returned.ToArray();
    }
}

public class CitizenBodyPartInfo
{
    public string bodyPart;
    public string gender;
    public string species;
    public string prefab;

    public CitizenBodyPartInfo() { }

    public void BaseData(CitizenBuildInfo info)
    {
        bodyPart = info.bodyPart;
        gender = info.gender;
        species = info.species;
    }
}

public class CitizenActionInfo : InfoBase
{
    public CITIZEN_ACTION action;
    public CITIZEN_ACTION[] causality;
    public CITIZEN_CITY_TYPE_REQ requiredCityType;
    public int citizenCount_min;
    public int citizenCount_max;
    public string animationName;

    public CitizenActionInfo()
    { }

    public override void setString(int ndx, string val)
    {
        if (ndx == 0)
        {
            name = val;
            // Spaces become underscores and letters are upper-cased before the lookup, so "Go
            // Home" is looked up as "GO_HOME".
            action = CitizenAction.getEnum(val.Replace(" ", "_").ToUpper());
        }
        else if (ndx == 1)
            requiredCityType = CitizenManager.getEnum(val.ToUpper());
        else if (ndx == 2)
            description = val;
        else if (ndx == 3)
        {
            // Takes a comma-separated list, and each item is normalised the same way as index 0.
            string[] split = val.Replace(" ", "_").ToUpper().Split(',');
            causality = new CITIZEN_ACTION[split.Length];
            for (int a = 0; a < split.Length; a++)
            {
                causality[a] = CitizenAction.getEnum(split[a]);
            }
        }
        else if (ndx == 6)
        {
            animationName = val;
        }
    }

    public override void setNumber(int ndx, double val)
    {
        if (ndx == 4)
            citizenCount_min = (int)val;
        else if (ndx == 5)
            citizenCount_max = (int)val;
    }
}

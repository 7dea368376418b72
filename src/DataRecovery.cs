using System.IO;
using UnityEngine;

public static class DataRecovery
{
	/// <summary>
	/// Puts the city saves (pf_*.t2d) found on disk but missing from the save index back into it,
	/// and saves the index when any came back.
	/// </summary>
	public static void PerformDataRecovery()
	{
		GlobalManager gm = TOEMonoBehavior.GLOBAL_MANAGER;
		bool recovered = false;
		foreach (string path in Directory.GetFiles(Application.persistentDataPath, "pf_*" + GameDataManager.PLAYER_FILE_EXT))
		{
			string fname = Path.GetFileNameWithoutExtension(path);
			if (gm.globalData.playerDataFiles.ContainsKey(fname))
			{
				continue;
			}
			PlayerInfo pi = gm.gameDataManager.loadPlayerData(fname);
			if (pi != null && pi.cityName != null)
			{
				gm.globalData.playerDataFiles[fname] = pi.cityName;
				recovered = true;
				Debug.Log("Recovered city save " + fname);
			}
		}
		if (recovered)
		{
			gm.save();
		}
	}
}

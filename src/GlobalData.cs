using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// The game's settings and the index of the saved cities (file name to city name), saved as the
/// system file.
/// </summary>
[Serializable]
public class GlobalData : SaveableData
{
	public bool ctznVoiceOn = true;
	public string quality = Strings.QUALITY_DEFAULT;
	public string lastPlayedCity;
	public Dictionary<string, string> playerDataFiles = new Dictionary<string, string>();
	public KeyBindingData keybindingData = new KeyBindingData();
	/// <summary>0 until a resolution is recorded.</summary>
	public int resolutionWidth;
	public int resolutionHeight;
	public bool fullScreen;

	public GlobalData()
	{
	}

	protected GlobalData(SerializationInfo initData, StreamingContext streamContext) : base(initData, streamContext)
	{
		readFields(this, initData);
	}

	/// <summary>Reads back every public field that GetObjectData saved; a field missing from an older save keeps its default.</summary>
	public static void readFields(SaveableData data, SerializationInfo initData)
	{
		foreach (FieldInfo f in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			try
			{
				f.SetValue(data, initData.GetValue(f.Name, f.FieldType));
			}
			catch (SerializationException)
			{
			}
		}
	}

	/// <summary>
	/// Applies the saved resolution to the screen, or with keepCurrent records the screen's
	/// present one (and its full-screen state) instead. Nothing is applied before a resolution is recorded.
	/// </summary>
	public void UpdateResolutionDisplay(bool keepCurrent)
	{
		if (keepCurrent)
		{
			resolutionWidth = Screen.width;
			resolutionHeight = Screen.height;
			fullScreen = Screen.fullScreen;
		}
		else if (resolutionWidth > 0 && resolutionHeight > 0)
		{
			Screen.SetResolution(resolutionWidth, resolutionHeight, fullScreen);
		}
	}

	/// <summary>Drops a city's file from the index; the next remaining city's file, or null.</summary>
	public string removePlayerDataFile(string filename)
	{
		if (filename != null)
		{
			playerDataFiles.Remove(filename);
		}
		if (lastPlayedCity == filename)
		{
			lastPlayedCity = null;
		}
		foreach (string other in playerDataFiles.Keys)
		{
			return other;
		}
		return null;
	}

	/// <summary>
	/// A new file name "pf_&lt;city&gt;" (letters and digits of the name, lower case), numbered when
	/// taken, added to the index.
	/// </summary>
	public string getNewPlayerDataFilename(string cityName)
	{
		string stem = "pf_";
		foreach (char c in cityName.ToLower())
		{
			if (char.IsLetterOrDigit(c)) stem += c;
		}
		string filename = stem;
		for (int n = 2; playerDataFiles.ContainsKey(filename)
			|| File.Exists(GameDataManager.pathOf(filename + GameDataManager.PLAYER_FILE_EXT)); n++)
		{
			filename = stem + "_" + n;
		}
		playerDataFiles[filename] = cityName;
		return filename;
	}
}

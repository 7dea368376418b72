using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalData
{
	public bool ctznVoiceOn;
	public string quality;
	public string lastPlayedCity;
	public Dictionary<string, string> playerDataFiles;
	public KeyBindingData keybindingData;
	public void UpdateResolutionDisplay(bool b) { throw new NotImplementedException(); }
	public string removePlayerDataFile(string filename) { throw new NotImplementedException(); }
	public string getNewPlayerDataFilename(string cityName) { throw new NotImplementedException(); }
}

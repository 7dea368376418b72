using System;
using UnityEngine;

/// <summary>
/// A citizen thought from the thoughts sheet: thought (a CITIZEN_THOUGHT name), text, male voice
/// clip, female voice clip.
/// </summary>
public class CitizenThoughtInfo : InfoBase
{
	public string maleVoice;
	public string femaleVoice;

	public override void setString(int ndx, string val)
	{
		if (ndx == 0)
			name = val;
		else if (ndx == 1)
			description = val;
		else if (ndx == 2)
			maleVoice = val;
		else if (ndx == 3)
			femaleVoice = val;
	}

	/// <summary>The clip for "Male" or "Female" (any case); null when the sheet has none.</summary>
	public string getVoiceOver(string gender)
	{
		if (gender != null && gender.ToLower() == "female")
			return femaleVoice;
		if (gender != null && gender.ToLower() == "male")
			return maleVoice;
		return null;
	}
}

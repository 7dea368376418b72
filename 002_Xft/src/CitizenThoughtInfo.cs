using System;
using UnityEngine;

public class CitizenThoughtInfo : InfoBase
{
	public string getVoiceOver(string gender) { throw new NotImplementedException(); }
}

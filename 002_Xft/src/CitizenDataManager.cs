using System;
using UnityEngine;

public class CitizenDataManager
{
	public CitizenActionInfo GetCitizenActionInfo(string action) { throw new NotImplementedException(); }
}

using System;
using UnityEngine;

public class CitizenManager : MonoBehaviour
{
	public static CitizenManager instance;
	public static bool citySet;
	public static Vector3 currentMousePosition;
	protected int _cultureValue;
	public int cultureValue;
	public CITIZEN_CITY_TYPE_REQ currentCityType;
	public static CITIZEN_CITY_TYPE_REQ getEnum(string val) { throw new NotImplementedException(); }
	public static GameObject buildNamePlate(Vector3 pos, string name) { throw new NotImplementedException(); }
	public void FindNewRegion(Citizen ctzn) { throw new NotImplementedException(); }
}

/*
 * Stores the citizen regions for each culture and looks them up; it also runs in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode()]
public class RegionContainer : MonoBehaviour {
	
	public CultureRegions[] regions;
	
	public DecorPositionContainer[] decorPositions;
	
	/// <summary>
	/// Returns the first entry matching the culture; when none matches, nonull chooses an empty
	/// array over null.
	/// </summary>
	public CitizenRegion[] getRegions( CITIZEN_CITY_TYPE_REQ culture, bool nonull = false) {
		for (int i = 0; i < regions.Length; i++) {
			if (regions[i].cultureType == culture) {
				return regions[i].regions;
			}
		}
		return nonull ? new CitizenRegion[0] : null;
	}
	
}

[System.Serializable]
public class CultureRegions {
	public CITIZEN_CITY_TYPE_REQ cultureType;
	public CitizenRegion[] regions;
	public int maxCitizens;
	/// <summary>
	/// Not serialized, so it stays null until FindOverwrites runs; that method collects each region
	/// listed in any region's _overwriteRegions once.
	/// </summary>
	[System.NonSerialized]
	public List<CitizenRegion> overwritten;
	
	public void FindOverwrites() {
		overwritten = new List<CitizenRegion>();
		for (int i = 0; i < regions.Length; i++) {
			int rCnt = regions[i]._overwriteRegions.Count;
			if (rCnt > 0) {
				for (int j = 0; j < rCnt; j++) {
					if (!overwritten.Contains(regions[i]._overwriteRegions[j])) {
						overwritten.Add(regions[i]._overwriteRegions[j]);
					}
				}
			}
		}
	}
}

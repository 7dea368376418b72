using UnityEngine;

/// <summary>
/// A credits region: a random number of citizens, from Min_Pop up to Max_Pop, stand at the
/// region's positions and face one look spot. Regions are stacked upwards by the y offset that
/// each LoadCitizens hands on to the next.
/// </summary>
public class FillRegion : CitizenRegion
{
	public GameObject citizenPrefab;
	public float regionHeight = 1f;

	/// <summary>
	/// Every position's facing spot becomes pos, so the citizens placed by AddCitizen turn to it.
	/// </summary>
	public void UpdateRegionLookSpots(Vector3 pos)
	{
		for (int i = 0; i < regionPositions.Length; i++)
		{
			regionPositions[i].initFacingPosition = pos;
		}
	}

	/// <summary>
	/// Moves the region up to yOffset, fills it and returns the offset for the next region.
	/// </summary>
	public float LoadCitizens(float yOffset)
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, yOffset, pos.z);

		int count = Random.Range(Min_Pop, Max_Pop + 1);
		if (count > regionPositions.Length)
			count = regionPositions.Length;
		for (int i = 0; i < count; i++)
		{
			GameObject go = Instantiate(citizenPrefab) as GameObject;
			go.name = name + "_Citizen" + i;
			AddCitizen(go.GetComponent<Citizen>());
		}
		return yOffset + regionHeight;
	}
}

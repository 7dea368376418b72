using System;
using UnityEngine;

public class FillRegion : MonoBehaviour
{
	public void UpdateRegionLookSpots(Vector3 pos) { throw new NotImplementedException(); }
	public float LoadCitizens(float yOffset) { throw new NotImplementedException(); }
}

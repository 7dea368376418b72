using UnityEngine;

// Just loads citizens for credits screen.
public class CreditsCitizenManager : CitizenManager 
{
	// Global array so we can access outside of this so we can define it with values into the prefab.
	public FillRegion[] regionFillers;

	// If limited view, we need this fo rlookSpots.
	private Vector3 finalPosition = new Vector3(0.0f, 0.0f, 10.62184f);

	void Awake () 
	{
		// Only the first manager takes the shared instance and the credits city settings. A later
		// one leaves the existing instance untouched.
		if (CitizenManager.instance == null) // or if(singleton != this), since singleton would be set
		{
			CitizenManager.instance = this;

			_cultureValue = 5000; // random number we can set to somehow make a cool looking wall.
			currentCityType = CITIZEN_CITY_TYPE_REQ.ELEMENTAL; // Set the city type
		}
	}
	
	void Start () 
	{
		// Iterate over the regions that need to be filled with citizens for a random number of citizens
		float localYOffset = 0.0f;

		for (int i = 0; i < regionFillers.Length; i++)
		{
			FillRegion currentRegion = regionFillers[i];

			// Look spots are updated before loading so the loaded citizens use the final position.
			currentRegion.UpdateRegionLookSpots(finalPosition);
			
			// Each region continues from the y offset returned by the previous one, so regions
			// stack in array order.
			localYOffset = currentRegion.LoadCitizens(localYOffset);
		}
	}

	void Update () 
	{
	}
}

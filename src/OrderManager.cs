using UnityEngine;

/// <summary>
/// Keeps the building handed to it through setBuilding.
/// </summary>
public class OrderManager : TOEMonoBehavior
{
    BuildingInfo building;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void setBuilding(BuildingInfo inBuilding)
    {
        this.building = inBuilding;

    }

    

}

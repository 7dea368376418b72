using UnityEngine;

public class TownHallController : TOEMonoBehavior {

	public ResourceCreateController rcc;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void ResourceIconClicked(ResourceIconDisplay icon)
	{
		Debug.Log("Resource Icon Clicked at Town Hall");
	}
	/// <summary>
	/// Adds one icon per worker in a single row, then troop icons in rows of five. It does nothing
	/// without rcc.
	/// </summary>
	public void middleDisplayTroopsAndWorkers()
	{
		if(rcc == null)return;
		
		GameObject parent = rcc.MiddlePanelContainer;
		ResourceIconDisplay iconTemplate = rcc.ResourceIconDisplay;
		
		TroopInfo[] troopArray = getGameData().troopData;
		WorkerInfo[] workerArray = getGameData().workerData;
		PlayerInfo player = getPlayerData();
		// Local NGUI coordinates. Icons sit 62 units apart horizontally.
		int originalX = -130;
		
		
		int currentX = originalX;
		int currentY = 105;
		
		for(int i = 0; i < workerArray.Length; i++)
		{
			WorkerInfo worker = workerArray[i];
			if(worker != null)
			{
				// add an icon for each worker info we have
				GameObject obj = NGUITools.AddChild(parent, iconTemplate.gameObject);
	            ResourceIconDisplay icon = obj.GetComponent<ResourceIconDisplay>();
				icon.setItemData(worker);
				icon.setQty(player.getWorkerCount(worker.name));
				
				// Workers lock on city population, while troops below lock on Town Hall level.
				if(worker.populationMin > player.cityPopulation)
				{
					icon.setDisplayState(RESOURCE_ICON_DISPLAY_STATE.LOCKED);
				}
				else
				{
					icon.setDisplayState(RESOURCE_ICON_DISPLAY_STATE.NORMAL);
				}
				
				//here is where we set the position for the unit icon
				obj.transform.localPosition = new Vector3(currentX, currentY, -5);
				currentX += 62;
			}
		}
		
		originalX = -125;
		currentX = originalX;
		currentY = 15;
		
		for(int i = 0; i < troopArray.Length; i++)
		{
			TroopInfo troop = troopArray[i];
			if(troop != null)
			{
				// add an icon for each troop info we have
				GameObject obj = NGUITools.AddChild(parent, iconTemplate.gameObject);
	            ResourceIconDisplay icon = obj.GetComponent<ResourceIconDisplay>();
				icon.setItemData(troop);
				icon.setQty(player.getTroopCount(troop.name));
				
				if(player.TownHall.buildingLevel < troop.tierUnlocked)
				{
					icon.setDisplayState(RESOURCE_ICON_DISPLAY_STATE.LOCKED);
				}
				else
				{
					icon.setDisplayState(RESOURCE_ICON_DISPLAY_STATE.NORMAL);
				}
				
				//here is where we set the position for the unit icon
				obj.transform.localPosition = new Vector3(currentX, currentY, -5);
				currentX += 62;
				// Wrapping uses the array index, so a null entry still uses up a slot in its row.
				// Indices 4, 9, … end rows at y = 15, then -48, then -111.
				if(i%5 == 4)
				{
					currentX = originalX;
					currentY += -63;
				}
			}
		}
	}
}

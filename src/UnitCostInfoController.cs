/*
 * Fills an item detail panel for a given building: the name, a stack of cost rows built from a
 * renderer prefab, and a description to which red warning lines are appended. Armory and library
 * show a single research cost; blacksmith shows coin, ore and wood; town hall shows a possibly
 * discounted coin cost plus food and population. Warnings are chosen by else-if chains, so within
 * a chain only the first failing check is reported.
 */
using UnityEngine;

public class UnitCostInfoController : TOEMonoBehavior 
{
	public UILabel DescriptionLabel;
	public UILabel ItemNameLabel;
	public UILabel CostTypeLabel;
	
	public GameObject UnitCostsRenderer;
	public Transform UnitCostsContainer;
	/// <summary>
	/// Vertical offset of the next cost row; it is reset to 0 on each call and moved down 28 units
	/// before each extra row.
	/// </summary>
	int nextUnitCostY;
	
	public ResourceIconDisplay bigDisplayItem;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void setData(ItemInfo info, BuildingInfo building)
	{
		nextUnitCostY = 0;
		ItemNameLabel.text = info.name;
		
		string descr = info.getDescription();
		
		PlayerInfo player = getPlayerData();
		bigDisplayItem.setItemData(info);
		
		BuildingTypes buildingType = building.buildingType;
		
		//destory old cost renderer
		if(UnitCostsContainer != null)
		{
			for(int i = 0; i < UnitCostsContainer.childCount; i++)
			{
				// Destroy is deferred to the end of the frame, so childCount stays fixed during
				// this loop and every old row is reached.
				Destroy(UnitCostsContainer.GetChild(i).gameObject);
			}
		}
		
		//just one for Triads // ARMORY CODE - load the research cost into here
		if(buildingType == BuildingTypes.ARMORY || buildingType == BuildingTypes.LIBRARY)
		{
			// add a cost renderer for coins
			GameObject obj = NGUITools.AddChild(UnitCostsContainer.gameObject, UnitCostsRenderer);
			UnitCostRendererController costRenderer = obj.GetComponent<UnitCostRendererController>();
			costRenderer.setData(info.researchCost,"coin");
			CostTypeLabel.text = "Research Cost:";
			
			// Checks run in order: building level too low, then (armory only) recipe unknown, then
			// too few triads for the research cost.
			if(building.buildingLevel < info.tierUnlocked)
			{
				if(buildingType == BuildingTypes.ARMORY)
				{
					// [FF0000] is an NGUI color tag that makes the appended text red.
					descr +=  "\n\n[FF0000]Requires Armory Level: " + info.tierUnlocked;
				}
				else if(buildingType == BuildingTypes.LIBRARY)
				{
					descr +=  "\n\n[FF0000]Requires Academy Level: " + info.tierUnlocked;
				}
			}		
			// Can the player not afford it?		
			else if(buildingType == BuildingTypes.ARMORY && !getPlayerData().doesPlayerKnowGearRecipe(info.name))
			{
				descr += "\n\n[FF0000]Gear Recipe Not Found!";
			}
			else if(player.triadsOwned < info.researchCost)
			{
				descr += "\n\n[FF0000]Not enough resources!";
			}
		}
		else if(buildingType == BuildingTypes.BLACKSMITH || buildingType == BuildingTypes.TOWN_HALL)
		{
			CostTypeLabel.text = "Per Unit Costs:";
			// add a cost renderer for coins
			GameObject obj = NGUITools.AddChild(UnitCostsContainer.gameObject, UnitCostsRenderer);
			UnitCostRendererController costRenderer = obj.GetComponent<UnitCostRendererController>();
			
			// Base per-unit coin cost; the town hall branch may lower it.
			int cost = info.purchaseCost;
			
			costRenderer.setData(cost,"coin");
			
			PlayerInfo pi = getPlayerData();
			
			if(buildingType == BuildingTypes.BLACKSMITH)
			{
				// The ore row goes at -28 and the wood row at -56; the coin row is not
				// repositioned.
				nextUnitCostY -=28;
				
				obj = NGUITools.AddChild(UnitCostsContainer.gameObject, UnitCostsRenderer);
				costRenderer = obj.GetComponent<UnitCostRendererController>();
				GearInfo gear = info as GearInfo;
				costRenderer.setData(gear.ore,"ore");
				costRenderer.transform.localPosition = new Vector3(0, nextUnitCostY, -1f);
				
				nextUnitCostY -=28;
				
				obj = NGUITools.AddChild(UnitCostsContainer.gameObject, UnitCostsRenderer);
				costRenderer = obj.GetComponent<UnitCostRendererController>();
				costRenderer.setData(gear.wood,"wood");
				costRenderer.transform.localPosition = new Vector3(0, nextUnitCostY, -1f);
				
				// Warnings in order: recipe not researched, no armory storage left, then any of
				// triads, ore or wood below the per-unit cost.
				if(!pi.hasPlayerResearchedGearRecipe(info.name))
				{
					descr += "\n\n[FF0000]Research at the Armory. ";
				}
				else if(pi.getArmoryInventoryAllowed(info.name) <= 0)
				{
					descr += "\n\n[FF0000]Armory Storage Full. ";
				}
				else
				{
					GearInfo gearItem = info as GearInfo;
					if(gearItem != null)
					{
						if(player.triadsOwned < gearItem.purchaseCost 
						   || player.oreOwned < gearItem.ore
						   || player.woodOwned < gearItem.wood)
						{
							descr += "\n\n[FF0000]Not enough resources!";
						}
					}
				}
			}
			else if(buildingType == BuildingTypes.TOWN_HALL)
			{
				//apply discount to any building with this building type that isn't a gear.
				float discount = pi.policies.getTownhallCostBonus();
				if(discount > 0)
				{
					// The discount is a fraction whose amount is rounded down: cost 105 with 0.15
					// gives floor(15.75) = 15, so the row shows 90.
					cost -= Mathf.FloorToInt( cost * discount );
					costRenderer.setData(cost,"coin");
				}
				
				nextUnitCostY -=28;
				
				obj = NGUITools.AddChild(UnitCostsContainer.gameObject, UnitCostsRenderer);
				costRenderer = obj.GetComponent<UnitCostRendererController>();
				
				// Troop and worker each add food and population rows and record the needs used by
				// the final resource check; for other items those needs stay 0.
				TroopInfo troop = info as TroopInfo;
				bool locks = true;
				int reqPop = 0;
				int reqFood= 0;
				int purchCost = 0;
				if(troop != null)
				{
					costRenderer.setData(troop.foodCost,"food");
					costRenderer.transform.localPosition = new Vector3(0, nextUnitCostY, -1f);
					
					nextUnitCostY -=28;
					
					obj = NGUITools.AddChild(UnitCostsContainer.gameObject, UnitCostsRenderer);
					costRenderer = obj.GetComponent<UnitCostRendererController>();
					costRenderer.setData(troop.populationMin,"population");
					costRenderer.transform.localPosition = new Vector3(0, nextUnitCostY, -1f);
					
					purchCost = cost;
					reqFood = troop.foodCost;
					reqPop = troop.populationMin;
				}
				WorkerInfo work = info as WorkerInfo;
				
				if(work != null)
				{
					costRenderer.setData(work.foodCost,"food");
					costRenderer.transform.localPosition = new Vector3(0, nextUnitCostY, -1f);
					
					nextUnitCostY -=28;
					
					obj = NGUITools.AddChild(UnitCostsContainer.gameObject, UnitCostsRenderer);
					costRenderer = obj.GetComponent<UnitCostRendererController>();
					costRenderer.setData(work.populationMin,"population");
					costRenderer.transform.localPosition = new Vector3(0, nextUnitCostY, -1f);
					
					purchCost = cost;
					reqFood = work.foodCost;
					reqPop = work.populationMin;
					
					// Is this worker available to hire?
					if(work.populationMin > pi.cityPopulation)
					{
						descr += "\n\n[FF0000]Available with minimum\n " + work.populationMin + " Population.";
						// Clearing locks suppresses the later "Not enough resources" line once a
						// hiring warning has been added.
						locks = false;
					}
					else if(pi.getWorkerCount(work.name) >= work.buildCap)
					{
						descr += "\n\n[FF0000]You've hired them all!";
						locks = false;
					}
				}
				
					// The level check runs whether or not a worker warning was added, so both can
					// appear; otherwise triads, population and food are compared with the recorded
					// needs.
					if(building.buildingLevel < info.tierUnlocked)
					{
						descr += "\n\n[FF0000]Requires Town Hall Level: " + info.tierUnlocked;
					}
					else if(locks && (player.triadsOwned < purchCost || player.cityPopulation < reqPop || player.foodOwned < reqFood ))
					{
						descr += "\n\n[FF0000]Not enough resources!";
					}
			}
		}
		
		// Written once at the end, after all warnings have been appended.
		DescriptionLabel.text = descr;
	}
}

/*
 * Fills a building panel and its upgrade section from a BuildingInfo and the player's resources,
 * and performs the upgrade when its button is used. setBuildingInfo must be called first, because
 * OnUpgradeBuilding works on the building it stores. A successful upgrade saves player data and
 * sends onBuildingLevelUp upward.
 */
using UnityEngine;

public class BuildingInfoDisplayController : TOEMonoBehavior
{
    public GameObject UpgradeSection;
    public UILabel headerLabel;
    public UILabel midSectionLabel;
    public UILabel bottomLabel;

    public ResourceDisplayItem OreCost;
    public ResourceDisplayItem WoodCost;
    public ResourceDisplayItem PopCost;
    public ResourceDisplayItem TriadCost;
    public UILabel UpgradeLabel;
    public UILabel BuyButtonlabel;

    public UISprite enoughOre;
    public UISprite enoughWood;
    public UISprite enoughPop;
    public UISprite enoughCoin;

    private BuildingInfo currentBuilding;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void setBuildingInfo(BuildingInfo building)
    {
        currentBuilding = building;
        if (building != null)
        {
            midSectionLabel.text = building.getInfoString();
            headerLabel.text = building.purpose;
            
            // Costs are shown only below MAX_LEVEL; at MAX_LEVEL the whole upgrade section is
            // hidden.
            if (building.buildingLevel < BuildingInfo.MAX_LEVEL)
            {
                UpgradeSection.SetActive(true);
                UpgradeLabel.text = "Upgrade Costs";
                BuyButtonlabel.text = "Upgrade";
                if (building.buildingLevel == 0) //all buildings start at level 0
                {
                    UpgradeLabel.text = "Purchase Costs"; // cost displayed is what building costs while not built
                    // At level 0 the costs shown are purchase costs, and the buy button's parent
                    // object is hidden.
                    BuyButtonlabel.transform.parent.gameObject.SetActive(false); // but can not upgrade to purchase
                }
                
                BuildingUpgradeCosts costs = building.getUpgradeCosts();
                
                WoodCost.setValue(costs.wood);
                PopCost.setValue(costs.population);
                TriadCost.setValue(costs.coins);
                OreCost.setValue(costs.ore);

                PlayerInfo info = getPlayerData();

                // Each of these sprites is shown when the player has less than the cost, marking a
                // shortfall. For example, 40 ore against an ore cost of 50 shows enoughOre.
                enoughOre.gameObject.SetActive(info.oreOwned < costs.ore);
                enoughWood.gameObject.SetActive(info.woodOwned < costs.wood);
                enoughPop.gameObject.SetActive(info.cityPopulation < costs.population);
                enoughCoin.gameObject.SetActive(info.triadsOwned < costs.coins);

                UIImageButton btn = BuyButtonlabel.transform.parent.GetComponent<UIImageButton>();

                // Enabled only when no order is running, or the building is a resource building,
                // and all four stocks cover their costs. For example, 100 coins against a coin
                // cost of 120 disables the button.
                btn.isEnabled = (building.isProcessingOrder() == false || building.isResourceBuilding)
                    && (info.oreOwned >= costs.ore && info.woodOwned >= costs.wood && info.cityPopulation >= costs.population)
                    && !(info.triadsOwned < costs.coins);
            }
            else
            {
                UpgradeSection.SetActive(false);
            }
        }
    }

    public void OnUpgradeBuilding(GameObject button)
    {
        if (this.currentBuilding != null)
        {
            // Applies the same order rule as the button, so a click is refused while a
            // non-resource building is processing.
            if(this.currentBuilding.isProcessingOrder() && !this.currentBuilding.isResourceBuilding)
            {
                return;
            }
            if (this.getPlayerData().canPlayerLevelUpBuilding(this.currentBuilding.buildingType))
            {
                this.getPlayerData().upgradeBuilding(this.currentBuilding.buildingType);
                midSectionLabel.text = this.currentBuilding.getInfoString();

                // The button is hidden once the level passes 4.
                if (this.currentBuilding.buildingLevel > 4)
                {
                    button.SetActive(false);
                }
                // save
                this.getGM().savePlayerData();

                // DontRequireReceiver means the message raises no error if no object above handles
                // onBuildingLevelUp.
                base.gameObject.SendMessageUpwards("onBuildingLevelUp", this.currentBuilding, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.Log("PLAYER NOT ENOUGH RESOURCES");
            }
        }
        else
        {
            Debug.Log("Building not set...");
        }
    }
}

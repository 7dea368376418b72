/*
 * Shows a building's purpose and info text with one upgrade button, and performs the upgrade when
 * that button is used. setBuildingInfo sets the button from the building's level, its running
 * order and canPlayerLevelUpBuilding. OnUpgradeBuilding saves player data and sends
 * onBuildingLevelUp upward after a successful upgrade.
 */
using UnityEngine;

public class LeftPanelController : TOEMonoBehavior
{
    public UILabel headerLabel;
    public UILabel midSectionLabel;
    public UILabel bottomLabel;
    
    private BuildingInfo currentBuilding;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setBuildingInfo(BuildingInfo building)
    {
        currentBuilding = building;
        if (building != null)
        {
            midSectionLabel.text = building.getInfoString();
            headerLabel.text = building.purpose;

            GameObject btn = transform.FindChild("UpgradeButton").gameObject;

            if (btn)
            {
                // The button is hidden above level 4 or while an order runs. Otherwise it is
                // disabled and dimmed, with a message, when resources fall short, and shown
                // enabled when they suffice.
                if (building.buildingLevel > 4 || building.isProcessingOrder())
                {
                    btn.SetActive(false);
                }
                else if (!getPlayerData().canPlayerLevelUpBuilding(currentBuilding.buildingType))
                {
                    btn.SetActive(true);
                    btn.GetComponent<UIImageButton>().isEnabled = false;
                    // The label is dimmed to a quarter alpha so the disabled state is visible, and
                    // the bottom text gives the reason.
                    UILabel labelWhite = btn.transform.GetComponentInChildren<UILabel>();
                    if (labelWhite)
                    {
                        labelWhite.alpha = 0.25f;
                    }
                    bottomLabel.text = "You possess insufficient\n resources to upgrade\n this building.";
                }
                else
                {
                    btn.SetActive(true);
                    btn.GetComponent<UIImageButton>().isEnabled = true;
                    UILabel labelWhite = btn.transform.GetComponentInChildren<UILabel>();
                    if (labelWhite)
                    {
                        labelWhite.alpha = 1f;
                    }
                    // With enough resources the bottom text is cleared and the label is back at
                    // full alpha.
                    bottomLabel.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// After a successful upgrade only the middle text and, above level 4, the button's visibility
    /// are refreshed. The enabled state and bottom text keep their old values until setBuildingInfo
    /// runs again.
    /// </summary>
    public void OnUpgradeBuilding(GameObject button)
    {
        if (currentBuilding != null)
        {
            if (getPlayerData().canPlayerLevelUpBuilding(currentBuilding.buildingType))
            {
                getPlayerData().upgradeBuilding(currentBuilding.buildingType);
                midSectionLabel.text = currentBuilding.getInfoString();

                if (currentBuilding.buildingLevel > 4)
                {
                    button.SetActive(false);
                }

                // save
                getGM().savePlayerData();

                // The same upward message the building HUD handles; DontRequireReceiver keeps it
                // silent when nothing handles it.
                base.gameObject.SendMessageUpwards("onBuildingLevelUp", currentBuilding, SendMessageOptions.DontRequireReceiver);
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

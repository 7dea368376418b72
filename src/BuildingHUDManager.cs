/*
 * Runs the city building HUD. Start fills the build bar with one ButtonUI per building name.
 * Update copies the player's resource totals into the display items each frame and closes an open
 * modal on Escape. showPopup maps a building name to one of three popup prefabs and a
 * BuildingTypes value, spawns the popup under UIHUD as a modal and links its
 * ResourceCreateController back to this manager. lastPopupName and currentHarvestPopup connect
 * showPopup with RepopWindow and with onBuildingLevelUp, the message the building info controllers
 * send upward after an upgrade.
 */
using UnityEngine;

public class BuildingHUDManager : TOEMonoBehavior
{
    public GameObject UIHUD;
    public UIPanel BuildBarPanel;
    public GameObject BuildBarButtonRef;
    public ResourceDisplayItem TriadsDisplay;
    public ResourceDisplayItem FoodDisplay;
    public ResourceDisplayItem LumberDisplay;
    public ResourceDisplayItem OreDisplay;
    public ResourceDisplayItem PopulationDisplay;
    public UILabel CityNameLabel;

    public GameObject HarvestPopup;
    private GameObject currentHarvestPopup;
    public GameObject BuildingResearchPop;
    public GameObject BuildingProductionResourcesPop;
    public GameObject BuildingItemPurchasePop;
    public GameObject PolicyPopup;
    public GameObject PolicyPopupButton;
    public GameObject PolicyNotify;

    string[] buttons;

	// Use this for initialization
	void Start ()
    {
        CityNameLabel.text = getPlayerData().cityName;
        
        // This array sets the build bar order. Each button's callback hands button.val to
        // showPopup, which compares it against these same Strings constants.
        buttons = new string[] { Strings.BUILDING_TOWNHALL,
                                 Strings.BUILDING_FARM,
                                 Strings.BUILDING_LUMBERMILL,
                                 Strings.BUILDING_FOUNDRY,
                                 Strings.BUILDING_BLACKSMITH,
                                 Strings.BUILDING_GRANARY,
                                 Strings.BUILDING_ARMORY,
                                 Strings.BUILDING_LIBRARY };
        for (int i = 0; i < buttons.Length; i++)
        {
            ButtonUI button = NGUITools.AddChild(BuildBarPanel.gameObject, BuildBarButtonRef).GetComponent<ButtonUI>();
            button.setText(buttons[i]);
            button.buttonClickHandler = buildBarButtonCallback;
        }
        
        OrderWatcher.ClearWatchList();
	}
    
    string lastPopupName;
	
	// Update is called once per frame
	void Update ()
    {
        // Escape acts only while currentModal is set. ResetInputAxes then clears input for the
        // rest of the frame, so the same key-up does not reach other scripts.
        if (Input.GetKeyUp(KeyCode.Escape) && currentModal)
        {
            SystemMenuController.instance.closeModal();
            Input.ResetInputAxes();
        }




        // The values are pushed every frame; ResourceDisplayItem rewrites a label only when its
        // value changes.
        PlayerInfo info = getPlayerData();
        if (info != null)
        {
            TriadsDisplay.setValue(info.triadsOwned);
            FoodDisplay.setValue(info.foodOwned);
            OreDisplay.setValue(info.oreOwned);
            LumberDisplay.setValue(info.woodOwned);
            PopulationDisplay.setValue(info.cityPopulation);
            // The policy button is hidden once no unanswered policies remain, and nothing in this
            // class shows it again.
            if (info.policies.unansweredPolicyCount() == 0) PolicyPopupButton.SetActive(false);
        }
	}

    public void TutorialClosed(string whichTut)
    {
        // After a tutorial closes, the policy notice opens as a modal whenever unanswered policies
        // remain.
        if ( this.getPlayerData().policies.unansweredPolicyCount() > 0 ) ShowPolicyNotify();
    }

    public void ShowPolicyNotify()
    {
        openModal ( NGUITools.AddChild ( UIHUD, PolicyNotify ) );
    }

    public void buildBarButtonCallback(ButtonUI button)
    {
        showPopup(button.val);
    }

    public void showPopup(string inName)
    {
        string updatedName = inName;
        lastPopupName = inName;
        ResourceCreateController controller = null;
        BuildingTypes bType = BuildingTypes.NONE;
        GameObject goToUse = null;


        // Any earlier building popup is destroyed first, so at most one exists, and the modal flag
        // is reset before the new popup opens.
        if (currentHarvestPopup != null)
            Destroy(currentHarvestPopup);

        currentHarvestPopup = null;
        IS_MODAL_ON = false;

        // Get correct UI Popup item to instantiate
        if (updatedName == Strings.BUILDING_LUMBERMILL)
        {
            // The four production buildings share the resource popup, the blacksmith and town hall
            // share the purchase popup, and the armory and library share the research popup. Any
            // other name leaves goToUse null.
            goToUse = BuildingProductionResourcesPop;
            bType = BuildingTypes.LUMBER_MILL;
        }
        else if (updatedName == Strings.BUILDING_FOUNDRY)
        {
            goToUse = BuildingProductionResourcesPop;
            bType = BuildingTypes.FOUNDRY;
        }
        else if (updatedName == Strings.BUILDING_FARM)
        {
            goToUse = BuildingProductionResourcesPop;
            bType = BuildingTypes.FARM;
        }
        else if (updatedName == Strings.BUILDING_GRANARY)
        {
            goToUse = BuildingProductionResourcesPop;
            bType = BuildingTypes.GRANARY;
        }
        else if (updatedName == Strings.BUILDING_BLACKSMITH)
        {
            goToUse = BuildingItemPurchasePop;
            bType = BuildingTypes.BLACKSMITH;
        }
        else if (updatedName == Strings.BUILDING_ARMORY)
        {
            goToUse = BuildingResearchPop;
            bType = BuildingTypes.ARMORY;
        }
        else if (updatedName == Strings.BUILDING_LIBRARY)
        {
            goToUse = BuildingResearchPop;
            bType = BuildingTypes.LIBRARY;
        }
        else if (updatedName == Strings.BUILDING_TOWNHALL)
        {
            goToUse = BuildingItemPurchasePop;
            bType = BuildingTypes.TOWN_HALL;
        }

        // For an unknown name only the name is logged. The previous popup has already been
        // destroyed by then.
        if (goToUse != null)
        {
            this.currentHarvestPopup = NGUITools.AddChild(UIHUD, goToUse);
            // Each popup prefab must carry a ResourceCreateController, which gets the building
            // type and a reference back to this manager.
            controller = this.currentHarvestPopup.GetComponent<ResourceCreateController>();
            controller.setBaseData(bType);
            controller.hudManager = this;
            openModal(this.currentHarvestPopup);
        }
        else
        {
            Debug.Log(updatedName);
        }
    }
    
    /// <summary>
    /// Rebuilds the last popup shown; showPopup destroys the current copy first, so the window
    /// reopens with fresh data.
    /// </summary>
    public void RepopWindow()
    {
        if (lastPopupName != null)
        {
            showPopup(lastPopupName);
        }
    }

    public void onBuildingLevelUp(BuildingInfo building)
    {
        // When the library reaches level 1, all city lots open. The conquest arrow tutorial is
        // shown once per player, and it is marked as viewed before the arrow is added.
        if (building.buildingType == BuildingTypes.LIBRARY && building.buildingLevel == 1)
        {
            CityManager cManager = gameObject.GetComponent<CityManager>();
            if (cManager != null) cManager.openAllLots();

            if (!this.getPlayerData().hasViewedTutorial("GotoConquest1"))
            {
                this.getPlayerData().setTutorialViewed("GotoConquest1");
                NGUITools.AddChild(UIHUD, Resources.Load("Prefabs/Tutorial/ConquestArrow") as GameObject);
            }
        }

        // Any open building popup is closed after a level-up.
        if (this.currentHarvestPopup != null) this.closeModal();
    }

    public void ShowPolicyWindow()
    {
        openModal(NGUITools.AddChild(UIHUD, PolicyPopup));
    }
}

/*
 * Persistent singleton that, when CityCreated is called, seeds the player's data with configured
 * starting resources, gear, spells, troops and building levels. Name lookups of gear, spell and
 * troop definitions back the equip steps.
 */
using UnityEngine;

//cheat to start the game with an already setup city
public class StartCityCheat : TOEMonoBehavior
{
    public static StartCityCheat instance;

    public int MaxLevel = 10;
    public int Init_Triads = 110;
    public int Init_Pop = 150;
	public int Init_Food = 0;
	public int Init_Ore = 0;
	public int Init_Wood = 0;
    public ItemCount[] StartingGear;
    public ItemCount[] SpellsKnown;
    public ItemCount[] StartingTroops;
    public ItemCount[] Init_Buildings;

    [System.Serializable]
    public class ItemCount
    {
        public string Name;
        public bool Equipped;
        /// <summary>
        /// Read as a quantity for gear and troops and as a level for buildings; spell entries do
        /// not read it.
        /// </summary>
        public int Count;
    }

    void Awake()
    {
        if (StartCityCheat.instance == null)
        {
            StartCityCheat.instance = this;
        }
        else
        {
            // A second copy destroys itself and returns before DontDestroyOnLoad, so only the
            // first instance persists across scene loads.
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void CityCreated()
    {
        PlayerInfo info = getPlayerData();
        // Both the current and total triad counts start at Init_Triads.
        info.triadsOwned = info.totalTriads = Init_Triads;
        info.foodOwned = Init_Food;
        info.oreOwned = Init_Ore;
        info.woodOwned = Init_Wood;
        info.cityPopulation = Init_Pop;

		int tally = 0;
		
		// --- STARTING GEAR ---
		if(StartingGear != null && StartingGear.Length > 0)
		{
			for(int i = 0; i < StartingGear.Length; i++)
			{
				ItemCount weapon = StartingGear[i];
				info.addGearRecipe(weapon.Name);
				info.addGearItem(weapon.Name, weapon.Count);
				
				// Only the first six Equipped entries, in array order, fill gear slots 0 to 5;
				// later ones are still added to the inventory.
				if(weapon.Equipped && tally < 6)
				{
					info.inventory.equipInSlot(getGearInfo(weapon.Name),tally,SLOT_TYPE.GEAR);
					tally++;
				}
			}
		}
		
		// --- SPELLS ---
		if(SpellsKnown != null && SpellsKnown.Length > 0)
		{
			// The slot counter restarts so that spells fill their own slots from 0.
			tally = 0;
			for(int i = 0; i < SpellsKnown.Length; i++)
			{
				ItemCount spell = SpellsKnown[i];
				info.addSpellRecipe(spell.Name);
		
				if(spell.Equipped && tally < 6)
				{
					info.inventory.equipInSlot(getSpellInfo(spell.Name),tally,SLOT_TYPE.SPELL);
					tally++;
				}
			}
		}
		
		// --- TROOPS ---
		if(StartingTroops != null && StartingTroops.Length > 0)
		{
			tally = 0;
			for(int i = 0; i < StartingTroops.Length; i++)
			{
				ItemCount troop = StartingTroops[i];
				info.addTroops(troop.Name, troop.Count);
				
				// Troops have two slots, so only the first two Equipped entries are equipped.
				if(troop.Equipped && tally < 2)
				{
					info.inventory.equipInSlot(getTroopInfo(troop.Name),tally,SLOT_TYPE.TROOP);
					tally++;
				}
			}
		}
		
		// --- BUILDINGS ---
		if(Init_Buildings != null && Init_Buildings.Length > 0)
		{
			for(int i = 0; i < Init_Buildings.Length; i++)
			{
				string buildingID = Init_Buildings[i].Name.ToUpper();
				int setLevel = Init_Buildings[i].Count;
				// Name is upper-cased and parsed as a BuildingTypes member; Enum.Parse throws if
				// it matches none.
				info.getBuilding((BuildingTypes)System.Enum.Parse(typeof(BuildingTypes), buildingID)).buildingLevel = setLevel;
			}
		}
    }

    void OnLevelWasLoaded(int level)
    {
    }

    private GearInfo getGearInfo(string gearItem)
	{
		GearInfo[] itemArray = getGameData().gearData;
		// Linear search by exact, case-sensitive name that skips null entries and returns null
		// when nothing matches; the spell and troop lookups below work the same way.
		for(int i = 0; i < itemArray.Length; i++)
		{
			if(itemArray[i] != null && gearItem == itemArray[i].name)
			{
				return itemArray[i];
			}
		}
		return null;
	}
	
	private SpellInfo getSpellInfo(string spellItem)
	{
		SpellInfo[] itemArray = getGameData().spellData;
		for(int i = 0; i < itemArray.Length; i++)
		{
			if(itemArray[i] != null && spellItem == itemArray[i].name)
			{
				return itemArray[i];
			}
		}
		return null;
	}
	
	private TroopInfo getTroopInfo(string troopItem)
	{
		TroopInfo[] itemArray = getGameData().troopData;
		for(int i = 0; i < itemArray.Length; i++)
		{
			if(itemArray[i] != null && troopItem == itemArray[i].name)
			{
				return itemArray[i];
			}
		}
		return null;
	}
}

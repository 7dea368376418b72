/*
 * Drives one battle-bar slot button for a gear, spell or troop item. It reads the item equipped at
 * slotNumber and slotType from the player's inventory, shows its sprite, key-binding label and,
 * for gear and troops, the owned count, and finds the matching ItemInfo in game data. updateView
 * refreshes the binding, then calls UpdateBindingLabel, which feeds SetDataFromPlayerInfo. In the
 * battle scene a slot whose count is zero or less has its CooldownController locked, and
 * AddBattleScript attaches the item's battle behaviour.
 */
using UnityEngine;

public class SpellTroopGearButtonController : TOEMonoBehavior {
	public UISprite sprite;
	public UILabel label;
	public UILabel gearCountLabel;
	public KeyCode binding = KeyCode.None;
	public BattleScript battleScript;
	public string toolTip;
	public ItemInfo equippedItem;
	public SLOT_TYPE slotType;
	public int slotNumber;
	private Vector3 localScale;
	private bool externalLock = false;

	void Start() {
		localScale = transform.localScale;
	}

	/// <summary>
	/// A null item or a NONE slot type clears the button; otherwise the display is filled and
	/// equippedItem is resolved through setItem.
	/// </summary>
	public void SetDataFromPlayerInfo(EquippedItem itemInfo, string labelName) {
		if(itemInfo != null && itemInfo.slotType != SLOT_TYPE.NONE){
			toolTip = itemInfo.toolTip;
			sprite.spriteName = itemInfo.spriteName;
			label.text = labelName;
			sprite.enabled = true;

			if(gearCountLabel != null)
			{
				int count = 0;
				PlayerInfo playerInfo = getPlayerData();
				if(itemInfo.slotType == SLOT_TYPE.GEAR)
				{
					count = playerInfo.getGearCount(itemInfo.name);
				}else if(itemInfo.slotType == SLOT_TYPE.TROOP)
				{
					count = playerInfo.getTroopCount(itemInfo.name);
				}
				
				string text = count.ToString();
				// Counts above 99999 are shown as the fixed text "+99999" instead of the number.
				if(count > 99999)
				{
					text = "+99999";
				}
				gearCountLabel.text = text;
			}	
			
			setItem(itemInfo);
		} else {
			// The empty case clears every text and hides the sprite, leaving nothing for the
			// tooltip or AddBattleScript to use.
			toolTip = string.Empty;
			sprite.spriteName = string.Empty;
			label.text = string.Empty;
			equippedItem = null;
			
			sprite.enabled = false;
			if(gearCountLabel != null) {
				gearCountLabel.text = string.Empty;
			}
		}
		
		UpdateBinding();
		
		if( Application.loadedLevelName == Strings.SCENE_CONQUEST ) {
			SendMessage("resetCD", SendMessageOptions.DontRequireReceiver);
		
			DraggableObject dgo = GetComponent<DraggableObject>();
			if( dgo )
			{
				// In the conquest scene an empty slot is locked against dragging, and a filled one
				// is unlocked.
				dgo.LockEquipped(itemInfo == null || itemInfo.slotType == SLOT_TYPE.NONE);
			}
		}
	}
	
	public void updateView()
	{
		PlayerInfo plyrinfo = getPlayerData();
		// An external lock or missing player data leaves the button as it is.
		if( plyrinfo == null || externalLock )
			return;
		UpdateBinding();
		
		EquippedItem itemInfo = plyrinfo.inventory.getEquippedItem(slotNumber, slotType);
		
		// This rebuilds the whole display through SetDataFromPlayerInfo, so the count check below
		// sees freshly loaded data.
		UpdateBindingLabel();

		if(slotType == SLOT_TYPE.GEAR && itemInfo != null && itemInfo.name != string.Empty) {
			int count = plyrinfo.getGearCount(itemInfo.name);
			if( Application.loadedLevelName == Strings.SCENE_BATTLE && count <= 0 )
			{
				gameObject.GetComponent<CooldownController>().Locked = true;
			}
		} else if(slotType == SLOT_TYPE.TROOP && itemInfo != null && itemInfo.name != string.Empty) {
			int count = plyrinfo.getTroopCount(itemInfo.name);
			if( Application.loadedLevelName == Strings.SCENE_BATTLE && count <= 0 )
			{
				gameObject.GetComponent<CooldownController>().Locked = true;
			}
		}
	}

	/// <summary>
	/// Takes the first entry in the gear, spell or troop table that the equipped item reports as
	/// its type; with no match, equippedItem keeps its old value.
	/// </summary>
	private void setItem(EquippedItem itemInfo) {
		ItemInfo[] itemArray = null;
		
		if(itemInfo.slotType == SLOT_TYPE.GEAR) {
			itemArray = getGameData().gearData;
		} else if(itemInfo.slotType == SLOT_TYPE.SPELL) {
			itemArray = getGameData().spellData;
		} else if(itemInfo.slotType == SLOT_TYPE.TROOP) {
			itemArray = getGameData().troopData;
		}
		
		if(itemArray != null) {
			foreach(ItemInfo item in itemArray) {
				if(itemInfo.isItemType(item)) {
					equippedItem = item;
					return;
				}
			}
		}
		Debug.Log("NO ITEM MATHC?!!?!?! "+itemInfo.name);
	}

	public void AddBattleScript() {
		if(equippedItem != null) {
			if(slotType == SLOT_TYPE.TROOP) {
				battleScript = gameObject.AddComponent<TroopBattleScript>();
			} else {
				// The component type name is built from the item name, so "Fire Ball" looks up
				// "fireballBattleScript".
				battleScript = gameObject.AddComponent(equippedItem.name.ToLower().Replace(" ", string.Empty) + "BattleScript") as BattleScript;
			}
		} else {
			// A slot with no resolved item gets its cooldown locked instead of a battle script.
			GetComponent<CooldownController>().Locked = true;
		}
	}

	void OnTooltip(bool show){
		if(show) {
			if(equippedItem != null && equippedItem.name != string.Empty) {			
				string text = equippedItem.battleBarToolTip;
				
				CooldownController cc = GetComponent<CooldownController>();
				if(cc != null){
					string cdText = cc.GetTooltip();
					// The remaining cooldown text is appended only when the controller reports
					// one.
					if(cdText != string.Empty){
						text = text+"\nAvailable in "+cdText;
					}
				}
				
				// The text is wrapped to a width of 40 before it is shown under the item name.
				text = CricketsUtilities.StringUtils.SetTextWidth(text, 40, false);
				UITooltip_Title.ShowTitleText(equippedItem.name, text, false);
			}
		} else {
			UITooltip_Title.ShowTitleText(null, null, false);
		}
	}

	/// <summary>
	/// The key comes from the keybinding table for this slot type, indexed by slotNumber; without
	/// keybinding data, or for other slot types, the binding is None.
	/// </summary>
	public void UpdateBinding() {
		KeyBindingData kbd = getGM().globalData.keybindingData;
		if(kbd == null){
			binding = KeyCode.None;
			return;	
		}
		
		if(slotType == SLOT_TYPE.GEAR) {
			binding = kbd.bb_GearButtons[slotNumber];
		} else if(slotType == SLOT_TYPE.SPELL) {
			binding = kbd.bb_SpellButtons[slotNumber];
		} else if(slotType == SLOT_TYPE.TROOP) {
			binding = kbd.bb_TroopButtons[slotNumber];
		} else {
			binding = KeyCode.None;
		}
	}

	public void UpdateBindingLabel(){
		EquippedItem itemInfo = getPlayerData().inventory.getEquippedItem(slotNumber, slotType);
		string slotLabel = (slotNumber+1).ToString();
		
		slotLabel = KeyBindLabel();
		
		SetDataFromPlayerInfo(itemInfo, slotLabel);
	}
	
	/// <summary>
	/// None and Escape show no label. Otherwise the KeyCodeCharacter result wins unless it is
	/// "Invalid", falling back to the KEYCODE_LABEL entry or the enum name.
	/// </summary>
	private string KeyBindLabel()
	{
		if( binding == KeyCode.None || binding == KeyCode.Escape )
			return string.Empty;
		string result = (KeyBindingData.KEYCODE_LABEL.ContainsKey(binding)) ? KeyBindingData.KEYCODE_LABEL[binding] : binding.ToString();
		string kbc = OptionsKeydownSnag.KeyCodeCharacter(binding);
		if(kbc != "Invalid")
			result = kbc;
		return result;
	}

	/// <summary>
	/// The scale captured in Start, before any later changes to the transform.
	/// </summary>
	public Vector3 LocalScale {
		get { return localScale; }
	}
}

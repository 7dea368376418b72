using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle action of a battle-bar slot's item (added by SpellTroopGearButtonController under
/// the item's name). Execute does nothing while the slot is locked or cooling down or once the level is over; otherwise it
/// does the item's effect, spends one gear item or troop, starts the cooldown and tells the quests.
/// A spell's cooldown is its runesToMatch player matches, from the battle's start and after each cast.
/// </summary>
public abstract class BattleScript : TOEMonoBehavior
{
	/// <summary>Cooldown of items whose data gives none (troops).</summary>
	public static float DEFAULT_COOLDOWN = 5f;

	/// <summary>The slot adds this script once it holds its item: a spell waits for its matches from the battle's start.</summary>
	void Awake()
	{
		awaitMatches();
	}

	/// <summary>A spell's slot waits for its runesToMatch matches; false for other items.</summary>
	bool awaitMatches()
	{
		SpellInfo spell = GetComponent<SpellTroopGearButtonController>().equippedItem as SpellInfo;
		CooldownController cd = GetComponent<CooldownController>();
		if(spell == null || cd == null)
		{
			return false;
		}
		cd.matchesLeft = spell.runesToMatch;
		return true;
	}

	public void Execute()
	{
		SpellTroopGearButtonController slot = GetComponent<SpellTroopGearButtonController>();
		CooldownController cd = GetComponent<CooldownController>();
		if(isGamePaused || BattleFieldLogic.instance.isLevelOver || slot == null || slot.equippedItem == null || (cd != null && !cd.isReady))
		{
			return;
		}
		ItemInfo item = slot.equippedItem;
		PlayerInfo pi = getPlayerData();
		if((slot.slotType == SLOT_TYPE.GEAR && pi.getGearCount(item.name) <= 0)
			|| (slot.slotType == SLOT_TYPE.TROOP && pi.getTroopCount(item.name) <= 0) || !useItem(item))
		{
			return;
		}
		if(slot.slotType == SLOT_TYPE.GEAR)
		{
			pi.addGearItem(item.name, -1);
		}
		else if(slot.slotType == SLOT_TYPE.TROOP)
		{
			pi.addTroops(item.name, -1);
		}
		GearInfo gear = item as GearInfo;
		if(cd != null && !awaitMatches())
		{
			cd.startCooldown((gear != null) ? gear.cooldown : DEFAULT_COOLDOWN);
		}
		BattleFieldLogic.instance.questAction(slot.slotType == SLOT_TYPE.SPELL ? BATTLE_QUEST_ACTIONS.CAST : BATTLE_QUEST_ACTIONS.GEAR_USE, item.name);
		slot.updateView();
	}

	/// <summary>The item's effect; false when it cannot act now (nothing is spent then).</summary>
	protected abstract bool useItem(ItemInfo item);

	protected MobLaneManager lanes
	{
		get { return BattleFieldLogic.instance.LaneManager; }
	}

	/// <summary>
	/// Damages the live mob nearest the castle, the mobs of its lane, or every live mob; false when
	/// there is none. An element spares the mobs resistant to it.
	/// </summary>
	protected bool damageMobs(float damage, MOB_DAMAGE_TYPES how, string element, bool lane, bool all)
	{
		List<MobController> mobs = lanes.liveMobs;
		if(mobs.Count == 0)
		{
			return false;
		}
		float laneZ = mobs[0].transform.position.z;
		foreach(MobController mob in mobs)
		{
			if(mob == mobs[0] || all || (lane && Mathf.Abs(mob.transform.position.z - laneZ) < 0.01f))
			{
				mob.takeDamage(damage, how, element);
			}
		}
		return true;
	}
}

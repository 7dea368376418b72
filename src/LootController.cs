/*
 * Moves a dropped loot object down to ground level, detects clicks on it, and removes it when its
 * life runs out. init sets the quantity from the tower level and the gold bonus, starts the life
 * timer and keeps the object clear of the first spawner on the castle side. A click calls
 * lootClickedHandler, then shows a gold label and a collect effect.
 */
using System;
using UnityEngine;

/// <summary>
/// A coin, chest or scroll dropped on the battlefield. It falls to the ground, is collected by
/// a click, and expires after LIFE_MAX seconds unless infiniteLife is set.
/// </summary>
public class LootController : TOEMonoBehavior {
	
	private static float LIFE_MAX = 7.0f;
	public LOOT_TYPE lootType;
	public int lootQuantity;
	public MobInfo droppedByMob;
	private float lifeTime;
	/// <summary>
	/// Loaded once and shared by all loot instances.
	/// </summary>
	private static GameObject LootCollectPFX;
	
	public delegate void LOOTCLICKED(LootController loot);
	
	public LOOTCLICKED lootClickedHandler;
	
	public bool infiniteLife;

	// Use this for initialization
	void Start () {
		if(LootCollectPFX == null)
		{
			LootCollectPFX = Resources.Load("Prefabs/pfx/CollectLoot") as GameObject;
		}
		// Start resets this to false, so infinite life has to be set after Start has run.
		infiniteLife = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isGamePaused)
		{
			return;
		}

		// The object keeps descending until y reaches 0 and then stays there.
		float timeDelta = UnityEngine.Time.deltaTime * 2.0f; // 0-1 in .5 sec
		Vector3 pos = transform.position;

		if(pos.y > 0)
		{
			pos.y = Mathf.Max(pos.y - timeDelta, 0);
			transform.position = pos;
		}
		
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(collider.Raycast(ray, out hit, Mathf.Infinity)){
				MouseClicked();
			}
		}
		
		if(infiniteLife)
		{
			return;
		}
		
		// lifeTime only starts from LIFE_MAX once init has run; left at its default of 0, it goes
		// negative on the first unpaused frame and the object is destroyed on the next.
		if(lifeTime < 0)
		{
			Destroy(gameObject);
		}
		else
		{
			lifeTime -= Time.deltaTime;
		}
	}
	
	public void init(MobInfo mobWhoDropped, int towerLevel)
	{
		droppedByMob = mobWhoDropped;

		int avgTwrForTld = getPlayerData().stats.getHighestLevelBeaten();
        
		if (lootType == LOOT_TYPE.COIN_PILE){
            // Coins: e.g. tower level 3 gives 2 + 6 + 1..3 = 9..11, before the gold bonus is
            // multiplied in and floored.
            lootQuantity = 2 + 2 * towerLevel + UnityEngine.Random.Range(1, towerLevel + 1);
            lootQuantity = Mathf.FloorToInt(lootQuantity * getPlayerData().goldDropBonus);
        }
        else if (lootType == LOOT_TYPE.TREASURE_CHEST)
        {
            // Chests: e.g. tower level 3 gives 5 + 6 + 1..19 = 12..30, before the gold bonus.
            lootQuantity = 5 + towerLevel * 2 + UnityEngine.Random.Range(1, (towerLevel + 1) * 5);
            lootQuantity = Mathf.FloorToInt(lootQuantity * getPlayerData().goldDropBonus);
        }
        else if (lootType == LOOT_TYPE.SCROLL)
        {
            lootQuantity = 1;
        }
		
		
		lifeTime = LIFE_MAX;
		
		BattleFieldLogic bfl = BattleFieldLogic.instance;
		if(bfl.battleLevel != null){
			// Keeps the loot at least 0.66 units from the first spawner: x is capped below it for
			// a left castle and raised above it for a right castle.
			Vector3 pos = bfl.LaneManager.SpawnerScripts[0].transform.position;
			Vector3 lootPos = transform.position;
			if(bfl.battleLevel.castleLocation == CASTLE_LOCATION.LEFT)
			{
				lootPos.x = Mathf.Min(lootPos.x, pos.x - 0.66f);
				transform.position = lootPos;
			}
			else if(bfl.battleLevel.castleLocation == CASTLE_LOCATION.RIGHT)
			{
				lootPos.x = Mathf.Max(lootPos.x, pos.x + 0.66f);
				transform.position = lootPos;
			}
		}
		
	}
	
	private void MouseClicked(){
		
		if(isGamePaused)
		{
			return;
		}
		
		// Without a handler, a click has no effect here.
		if(lootClickedHandler != null)
		{
			lootClickedHandler(this);
			
			if(lootType == LOOT_TYPE.COIN_PILE || lootType == LOOT_TYPE.TREASURE_CHEST)
			{
				FloatingDamageLabelController l = BattleFieldLogic.instance.battleHUD.showBattlefieldLabel(transform.position, Strings.HEXCOLOR_GOLD+lootQuantity);
				l.autoScale = 1.005f;
				l.velY = 50;
				l.fadeBase = 1;
			}
			
			Instantiate(LootCollectPFX, gameObject.transform.position, Quaternion.identity);
		}
	}
	
	private void OnMouseDown()
	{
		if(isGamePaused)
		{
			return;
		}
		
		// OnMouseDown is Unity's own click callback and fires apart from the raycast in Update, so
		// the sound plays even when no handler is set.
		string clipName = "Sounds/battle/" + ((lootType == LOOT_TYPE.SCROLL) ? "loot_collection" : "coin_collection");
		AudioSceneController.getController("sound").playClip(clipName, -1,0,0);
	}
}

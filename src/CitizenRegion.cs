/*
 * Places citizens into a region's fixed positions and lets walkers leave along paths. AddCitizen
 * gives the nth citizen regionPositions[n-1], may give it an item by culture, and either starts
 * its action at once or queues it as a walker. Update then releases one queued walker at a time
 * after a random cooldown. WalkPathRequest and SetupFlight hand out walk paths, spacing them with
 * per-path timers that Update advances. WalkCompleted passes the citizen on to a teleporter or to
 * the manager for a new region, and DestroyAllCitizens empties the population and both queues
 * together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CricketsUtilities;

public class CitizenRegion : TOEMonoBehavior {
	
	[HideInInspector]
	public CitizenManager manager;
	
	public List<CitizenRegionBuildingReqs> buildingReqs;
	
	public int Max_Pop, Min_Pop;
	public CitizenRegionPosition[] regionPositions;
	
	/// <summary>
	/// Maps "path"+index to seconds since that path was last handed out; a path gets an entry only
	/// once SetupFlight picks it, and Update grows it from then on.
	/// </summary>
	private Hashtable pathPopulation;
	
	public List<CITIZEN_ACTION> allowedActions;
	
	[HideInInspector]
	public List<Citizen> regionPopulation;
	
	/// <summary>
	/// Parallel to walkerRegionPosQ: each citizen is enqueued with its position index and both are
	/// dequeued together, so the two must always change in step.
	/// </summary>
	private Queue<Citizen> walkerQ = new Queue<Citizen>();
	private Queue<int> walkerRegionPosQ = new Queue<int>();
	private static float TIME_BETWEEN_WALKERS = 4.5f;
	private static Vector2 TIME_BETWEEN_ACTUAL_WALKERS = new Vector2(2.5f,5.5f);
	
	protected FlyPath_Multiple walkPaths;
	
	/// <summary>
	/// timeSincePathGiven spaces WalkPathRequest grants; walkerQCooldown counts down to zero before
	/// the next queued walker is released.
	/// </summary>
	private float timeSincePathGiven, walkerQCooldown;
  
	public PortalRegion teleporter;
	
	public bool allowPolymorphing;
	
	public List<CitizenRegion> _overwriteRegions;
	
	void Awake () {
	  _Awake();
	}
	
	protected virtual void _Awake() {
		manager = CitizenManager.instance;
		walkPaths = GetComponent<FlyPath_Multiple>();
		
		timeSincePathGiven = 0;
		
		pathPopulation = new Hashtable();
	}
	
	// Update is called once per frame
	protected void Update () {
		if (isGamePaused) {return;}
	
		float dTime = Time.deltaTime;
		timeSincePathGiven += dTime;
		if (walkPaths != null) {
		  for (int i = 0; i < walkPaths.paths.Length; i++) {
		    string pathStr = "path" + i;
		    if (pathPopulation.ContainsKey(pathStr)) {
		      pathPopulation[pathStr] = (float)pathPopulation[pathStr] + dTime;
		    }
		  }
		}
    walkerQCooldown = Mathf.Max(walkerQCooldown-dTime,0);
    // After a walker is released, its position's action and item flags are reset, so the next
    // citizen placed there rolls them afresh.
    if (walkerQCooldown == 0 && walkerQ.Count > 0) {
			Citizen curCtzn = walkerQ.Dequeue();
			CitizenRegionPosition regionPos = regionPositions[walkerRegionPosQ.Dequeue()];
			curCtzn.SetCitizen(this, regionPos.preferredAction, regionPos);
      regionPos.preferredAction = CITIZEN_ACTION.WALKING;
      regionPos.hasSign = regionPos.hasWeapon = regionPos.hasWand = false;
			
      walkerQCooldown = Unity3DUtils.RandomRange(TIME_BETWEEN_ACTUAL_WALKERS);
		}
	}
	
	public virtual void Setup(params CITIZEN_ACTION[] allowed) {
		allowedActions = new List<CITIZEN_ACTION>(allowed);
	}
	
	public CitizenActionHandler BuildActionHandler(CitizenAction action) {
		CitizenActionHandler handler = gameObject.AddComponent<CitizenActionHandler>();
		handler.Setup(action);
		return handler;
	}
  
  public void AddCitizen(Citizen ctzn, bool fromTeleporter = false) {
    // Parenting first makes the localPosition set below relative to this region.
    ctzn.transform.parent = transform;
    regionPopulation.Add(ctzn);
    
    // Teleporter arrivals always take position 0 and start walking at once, bypassing the walker
    // queue and the item roll.
    if (fromTeleporter) {
      ctzn.SetCitizen(this, CITIZEN_ACTION.WALKING, regionPositions[0]);
      return;
    }
    
    // The index is the new population count minus one, so the third citizen added takes
    // regionPositions[2]; regionPositions needs at least as many entries as the population.
    int ctznPosIndex = regionPopulation.Count-1;
    CitizenRegionPosition regionPos = regionPositions[ctznPosIndex];
    ctzn.transform.localPosition = regionPos.position;
    if (regionPos.initFacingPosition != Vector3.zero) {
      ctzn.transform.LookAt(regionPos.initFacingPosition);
    }
    // Only walkers outside a troop roll for an item. A later threshold overwrites an earlier one,
    // so a Republic city at culture 3000 passes both checks and gets a chance of 40, while an
    // Elemental city gets at most 10, from 750 up.
    if (regionPos.preferredAction == CITIZEN_ACTION.WALKING && ctzn.troop == string.Empty) {
      int itemChance = 0;
      if (manager.currentCityType == CITIZEN_CITY_TYPE_REQ.REPUBLIC) {
        if (manager.cultureValue >= 500) { itemChance = 10; }
        if (manager.cultureValue >= 2500) { itemChance = 40; }
      }
      else if (manager.currentCityType == CITIZEN_CITY_TYPE_REQ.MARTIAL) {
        if (manager.cultureValue >= 500) { itemChance = 10; }
        if (manager.cultureValue >= 2500) { itemChance = 40; }
      }
      else if (manager.currentCityType == CITIZEN_CITY_TYPE_REQ.ELEMENTAL) {
        if (manager.cultureValue >= 750) { itemChance = 10; }
      }
      
      // A Republic hit gives a sign and an Elemental one a wand; the remaining case, Martial,
      // turns the position into an armed walker.
      if (itemChance > 0 && MathUtils.Rand100(itemChance)) {
        if (manager.currentCityType == CITIZEN_CITY_TYPE_REQ.REPUBLIC) {
          regionPos.hasSign = true;
        }
        else if (manager.currentCityType == CITIZEN_CITY_TYPE_REQ.ELEMENTAL) {
          regionPos.hasWand = true;
        }
        else {
          regionPos.preferredAction = CITIZEN_ACTION.WALKING_ARMED;
          regionPos.hasWeapon = true;
        }
      }
    }
    
    if (regionPos.preferredAction == CITIZEN_ACTION.WALKING || regionPos.preferredAction == CITIZEN_ACTION.WALKING_ARMED) {
      walkerQ.Enqueue(ctzn);
			walkerRegionPosQ.Enqueue(ctznPosIndex);
    }
    else {
      // Non-walking actions start now; resetting to WALKING means a position's special action is
      // used by only one citizen.
      ctzn.SetCitizen(this, regionPos.preferredAction, regionPos);
      regionPos.preferredAction = CITIZEN_ACTION.WALKING;
    }
    
  }
	
	public void DestroyAllCitizens() {
	  // The static flag is raised here and lowered in LateUpdate, once the handlers' Updates of
	  // this frame have seen it and removed themselves.
	  CitizenActionHandler.destroyAllActions = true;
	  for (int i = 0; i < regionPopulation.Count; i++) {
		  Destroy(regionPopulation[i].gameObject);
	  }
	  regionPopulation.Clear();
	  // Clearing the queues keeps Update from dequeuing citizens that were just destroyed.
	  walkerQ.Clear();
	  walkerRegionPosQ.Clear();
	}

	void LateUpdate() {
	  CitizenActionHandler.destroyAllActions = false;
	}
	
	public void RemoveCitizen(Citizen ctzn) {
		regionPopulation.Remove(ctzn);
		ctzn.transform.parent = null;
		ctzn.region = null;
	}
	
	public bool RegionFull {
		get {
			return regionPopulation.Count == Max_Pop;
		}
	}
	
	public bool WalkPathRequest(Citizen ctznReq, out PokkaFlight flightScript, out float timeToEnterScene) {
	  timeToEnterScene = 10000f;
		flightScript = null;
		// Returns false, with timeToEnterScene left at 10000, when there is nothing to walk.
		if (walkPaths == null || ArrayUtils.IsNULLorEmpty(walkPaths.paths)) {
			Debug.Log("No paths available for walking.",gameObject);
			return false;
		}
		// A portal region is granted a path every time, other regions only when more than 4.5 s
		// have passed since the last grant. Otherwise the method still returns true with
		// flightScript null, so callers must check it.
		if (this is PortalRegion) {
			flightScript = SetupFlight(ctznReq);
		}
		else if (timeSincePathGiven > TIME_BETWEEN_WALKERS) {
			timeSincePathGiven = 0;
			flightScript = SetupFlight(ctznReq);
			if (flightScript == null) {
				return false;
			}
		}
		timeToEnterScene = TimeToEnterScreen;
		return true;
	}
	
	public float TimeToEnterScreen = 0f;
	
	private PokkaFlight SetupFlight(Citizen ctzn) {
		int pathIndx = MathUtils.Rand(walkPaths.paths.Length);
		string pathStr = "path" + pathIndx;
		// With a teleporter the path is fixed: path 1 unless the portal is Duo, in which case it
		// is path 0 and the portal is told a citizen is heading to it.
		if (teleporter != null) {
		  if (teleporter.portalState != PortalRegion.PortalState.Duo) {
		    pathIndx = 1;
		  }
		  else {
        pathIndx = 0;
        teleporter.CitizenWantsToTeleport(ctzn.transform);
      }
      pathStr = "path" + pathIndx;
		}
		else if (pathPopulation.ContainsKey(pathStr)) {
			float pop = (float)pathPopulation[pathStr];
			int tries = 0;
			// Re-roll while the chosen path was used under 9 s ago, giving up after about 50
			// tries. A rolled path with no entry was never handed out, so it is free.
			while (pop < TIME_BETWEEN_WALKERS*2) {
				if (tries > 50) {break;}
				pathIndx = MathUtils.Rand(walkPaths.paths.Length);
				pathStr = "path" + pathIndx;
				if( pathPopulation.ContainsKey(pathStr) ){
					pop = (float)pathPopulation[pathStr];
				}
				else {break;}
				tries++;
			}
		}
		
    //record
		pathPopulation[pathStr] = 0f;
		
    PokkaFlight flight = ctzn.gameObject.AddComponent<PokkaFlight>();
		// Covers the teleporter's path 1 when only one path exists, falling back to path 0.
		if (pathIndx >= walkPaths.paths.Length) pathIndx = 0;
    flight.SetPath(walkPaths.paths[pathIndx].path);
    flight._IgnoreRotation = true;
    return flight;
	}

	public void WalkCompleted(Citizen ctzn) {
	  ctzn.isOnScreen = false;
	  RemoveCitizen(ctzn);
	  // The citizen is removed first, then handed to the teleporter's outgoing portal or to the
	  // manager, using the singleton when no manager was cached.
	  if (teleporter != null) {
	    teleporter.OutgoingPortal(ctzn);
    } else if (manager == null) {
      CitizenManager.instance.FindNewRegion(ctzn);
    } else {
      manager.FindNewRegion(ctzn);
    }
	}

}


[System.Serializable]
public class CitizenRegionPosition {
	public Vector3 position;
	public Vector3 initFacingPosition;
	public CITIZEN_ACTION preferredAction;
	public float walkSpeed = .5f;
	public bool PingPongWalk;
	public bool LoopWalk;
	/// <summary>
	/// Set by AddCitizen's item roll and cleared when the walker is released from the queue.
	/// </summary>
	[HideInInspector]
	public bool hasWeapon;
	[HideInInspector]
	public bool hasSign;
	[HideInInspector]
	public bool hasWand;
}

[System.Serializable]
public class CitizenRegionBuildingReqs {
  public string building, opp;
  public int levelReq;
}

/*
 * Moves citizens between TeleportRegion objects through queues and a small state machine.
 * Departures are taken from outPortalQ whenever no transfer is running: the citizen leaves this
 * region, a random other TeleportRegion is chosen, and after a quarter second the citizen is
 * parked below that destination and queued there as an arrival. Arrivals are taken one at a time
 * while IDLE: the citizen is placed here and added to the sibling CitizenRegion, and the region
 * then cools down for PORTAL_COOLDOWN before the next arrival. The first instance to wake loads
 * the portal prefab that all instances share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CricketsUtilities;

public class TeleportRegion : TOEMonoBehavior {
  public enum PortalState {
    IDLE,
    INCOMING,
    OUTGOING,
    COOLINGDOWN
  }
  
  private PortalState currentState = PortalState.IDLE;
  private PortalState previousState = PortalState.IDLE;
  
  static private string PORTAL_PREFAB_NAME = "";
  static private float PORTAL_COOLDOWN = 1f;
  static private Vector3 PORTAL_LOCATION = new Vector3(0,0,0);
  
  /// <summary>
  /// Static, so the prefab is loaded by the first instance to wake.
  /// </summary>
  static private TeleportRegion mainRegion;
  static private GameObject PortalPrefab;
  
  private FlyPath_Multiple pathToBuilding, pathFromBuilding;
  
  private CitizenRegion region;
  
  private Queue<Citizen> inPortalQ;
  
  private Queue<Citizen> outPortalQ;
  
  private float portalCooldown;
  
  void Awake () {
    inPortalQ = new Queue<Citizen>();
    outPortalQ = new Queue<Citizen>();
    if (mainRegion == null) {
      mainRegion = this;
      PortalPrefab = Resources.Load(PORTAL_PREFAB_NAME) as GameObject;
    }
    portalCooldown = PORTAL_COOLDOWN;
    currentState = previousState = PortalState.IDLE;
    region = GetComponent<CitizenRegion>();
  }
  
  // Update is called once per frame
  void Update () {
    // While INCOMING or OUTGOING nothing else starts, so only one transfer runs per region at a
    // time.
    if (isGamePaused || PortalInUse) {
      return;
    }
    
    // Departures are checked before the cooldown, so one can start while the region is cooling
    // down.
    if (outPortalQ.Count > 0) {
      NextDeparture();
    }
    
    if (currentState == PortalState.COOLINGDOWN) {
      portalCooldown = Mathf.Max(portalCooldown-Time.deltaTime, 0);
      if (portalCooldown == 0) {
        currentState = PortalState.IDLE;
      }
      return;
    }
    if (currentState == PortalState.IDLE){
      NextArrival();
    }
  }
  
  public void AddArrival(Citizen ctzn) {
    inPortalQ.Enqueue(ctzn);
  }
  
  public void AddOutgoing(Citizen ctzn) {
    outPortalQ.Enqueue(ctzn);
  }
  
  public void WalkToTeleporter(Citizen ctzn) {
    
  }

  private void NextArrival() {
    if (inPortalQ.Count == 0 || PortalInUse) {
      return;
    }
    currentState = PortalState.INCOMING;
    
    //deq a citizen
    Citizen ctzn = inPortalQ.Dequeue();
    
    StartCoroutine(IncomingPortal(ctzn));
  }
  
  private void NextDeparture() {
    if (outPortalQ.Count == 0 || PortalInUse) {
      return;
    }
    //find a random Teleport Region
    //going to be an incoming from their point of view
    TeleportRegion reg = getRandomTeleporter();
    // With no other teleporter the citizen stays queued and the check repeats next frame.
    if (reg == null) {
      Debug.Log("No destination teleporter!",gameObject);
      return;
    }
    
    Citizen ctzn = outPortalQ.Dequeue();
    // The citizen leaves this region before the coroutine starts.
    region.RemoveCitizen(ctzn);
    
    StartCoroutine(OutgoingPortal(ctzn, reg));
  }
  
  private void OpenPortal() {
    if (PortalPrefab == null) {
      return;
    }
    //this will open the portal!
    GameObject portalObj = Instantiate(PortalPrefab) as GameObject;
    Transform portalTrans = portalObj.transform;
    portalTrans.parent = transform;
    portalTrans.localPosition = PORTAL_LOCATION;
  }
  
  private bool PortalInUse {
    get {
      return (currentState == PortalState.INCOMING || currentState == PortalState.OUTGOING);
    }
  }
  
  private TeleportRegion getRandomTeleporter() {
    List<TeleportRegion> teles = new List<TeleportRegion>( Unity3DUtils.FindComponents<TeleportRegion>(true) );
    teles.Remove(this);
    if (teles.Count == 0) {
      return null;
    }
    
    int rand = MathUtils.Rand(teles.Count);
    return teles[rand];
  }
 
  private IEnumerator OutgoingPortal(Citizen ctzn, TeleportRegion teleporter) {
    // A departure during cooldown records that state, so the region returns to COOLINGDOWN
    // afterwards; otherwise it returns to whatever previousState last held.
    if (currentState == PortalState.COOLINGDOWN) {
      previousState = currentState;
    }
    currentState = PortalState.OUTGOING;
    
    Vector3 teleporterLocation = teleporter.transform.position;
    // Only the height changes; the citizen waits at the destination's x and z until its arrival
    // runs.
    teleporterLocation.y = -20; //hide it for now
    
    OpenPortal();
    
    float wait = 0;
    while (wait < .25f) {yield return 0; wait += Time.deltaTime;}
    
    ctzn.transform.position = teleporterLocation;
    
    teleporter.AddArrival(ctzn);
    
    float close = 0;
    while (close < .25f) {yield return 0; close += Time.deltaTime;}

    currentState = previousState;
  }
   
  private IEnumerator IncomingPortal(Citizen ctzn) {
    //ready the portal
    OpenPortal();
    
    float wait = 0;
    while (wait < .25f) {yield return 0; wait += Time.deltaTime;}
    
    ctzn.transform.position = transform.position;
    
    // AddCitizen is called without the teleporter flag, so the arrival takes the next position and
    // may join the walker queue.
    region.AddCitizen(ctzn, false);
    
    float close = 0;
    while (close < .25f) {yield return 0; close += Time.deltaTime;}
    
    // The cooldown restarts after each arrival; Update counts it down and returns to IDLE at zero.
    portalCooldown = PORTAL_COOLDOWN;
    currentState = PortalState.COOLINGDOWN;
  }
   
  
}

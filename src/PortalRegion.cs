/*
 * Adds a particle portal to a citizen region, active only in Elemental cities: a culture of 3000
 * gives Solo, 4000 gives Duo, and any other state disables the component. Between uses the portal
 * idles on a countdown drawn from POSSIBLE_PORTAL_DELAY, and each time it ends the portal may open
 * for a while with a chance of 20. Once a citizen is routed here, soloBlock stops those idle
 * openings and the portal follows that citizen's distance instead. OutgoingPortal picks another
 * PortalRegion at random and runs paired coroutines that hide the citizen here and add it to the
 * destination region.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CricketsUtilities;

public class PortalRegion : CitizenRegion {
  
  public ParticleSystem Portal;
  
  public enum PortalState {
    Inactive,
    Solo,
    Duo
  }
  
  [HideInInspector]
  public PortalState portalState;
  
  private Vector2 POSSIBLE_PORTAL_DELAY = new Vector2(10f, 20f);
  private int POSSIBLE_PORTAL_CHANCE = 20;
  private Vector2 PORTAL_AWAKE_TIME = new Vector2(5f, 10f);
  
  private bool soloBlock;
  private bool portalAwake;
  private bool inUse;
  private float portalCountdown;
  private Transform ctznOnItsWay;
  private bool notSetUp = true;
  
  protected override void _Awake() {
    base._Awake();
    SetCultureStuff();
  }

  // Update is called once per frame
  void Update () {
    base.Update();
    // base.Update runs first, so queued walkers are still released; the portal logic waits until
    // SetCultureStuff succeeds.
    if (!enabled || isGamePaused) {
      return;
    }
    if (notSetUp) {
      SetCultureStuff();
      return;
    }
    
    float dTime = Time.deltaTime;
    if (portalAwake) {
      UpdatePortalClock(dTime);
      // An idle opening closes when its timer ends or as soon as a citizen is routed here.
      if (portalCountdown == 0 || soloBlock) {
        ClosePortal();
      }
    }
    else if (!soloBlock) {
      UpdatePortalClock(dTime);
      // When the countdown ends without an opening, ClosePortal just restarts it.
      if (portalCountdown == 0) { //rand % chance
        if (MathUtils.Rand100(POSSIBLE_PORTAL_CHANCE)) {
          OpenPortal(true);
        }
        else {
          ClosePortal();
        }
      }
    }
    else if (soloBlock && ctznOnItsWay != null) {
      // With a citizen on its way, the portal opens within 1 unit and closes past 2.5; between
      // those distances it keeps its current state.
      float distance = Vector3.Distance(transform.position, ctznOnItsWay.position);
      if (distance <= 1f && !Portal.isPlaying) {
        OpenPortal(false);
      }
      else if (distance > 2.5f && Portal.isPlaying) {
        ClosePortal();
      }
    }
  }
  
  public void SetCultureStuff() {
    // Returns early until the city is set, leaving notSetUp true so Update retries each frame.
    if (CitizenManager.citySet == false) { return; }
    if (manager.currentCityType == CITIZEN_CITY_TYPE_REQ.ELEMENTAL) {
      int value = manager.cultureValue;
      if (value >= 4000) {
        portalState = PortalState.Duo;
      }
      else if (value >= 3000) { 
        portalState = PortalState.Solo;
      }
    }
    
    // ClosePortal here also starts the first idle countdown.
    if (portalState == PortalState.Inactive) { enabled = false; } else { ClosePortal(); }
    notSetUp = false;
  }
  
  private void UpdatePortalClock(float dTime) {
    portalCountdown = Mathf.Max(portalCountdown-dTime, 0);
  }
  
  private void OpenPortal(bool solo) {
    // Only idle openings set portalAwake and a timer; an opening for a teleport stays open until
    // ClosePortal.
    if (solo) {
      if (soloBlock) { return; }
      portalAwake = true;
      portalCountdown = Unity3DUtils.RandomRange(PORTAL_AWAKE_TIME);
    }
    Portal.Play(true);
  }
  
  private void ClosePortal() {
    if (Portal.isPlaying) {
      Portal.Stop(true);
    }
    portalAwake = false;
    portalCountdown = Unity3DUtils.RandomRange(POSSIBLE_PORTAL_DELAY);
  }
  
  public bool ReadyToTransport {
    get {
      return !portalAwake && soloBlock && !inUse;
    }
  }
  
  public void CitizenWantsToTeleport(Transform ctzn) {
    soloBlock = true;
    ctznOnItsWay = ctzn;
  }
  
  public void OutgoingPortal(Citizen ctzn) {
    //find the other teleporter
    List<PortalRegion> teleporters = new List<PortalRegion>(Unity3DUtils.FindComponents<PortalRegion>(true));
    teleporters.Remove(this);
    if (teleporters.Count > 0) {
      int rand = MathUtils.Rand(teleporters.Count);
      StartCoroutine(TeleportCitizen_Out(ctzn, teleporters[rand]));
    }
  }
  
  private IEnumerator TeleportCitizen_Out(Citizen ctzn, PortalRegion endPoint) {
    inUse = true;
    // Waits half a second only if the portal had to be opened.
    if (Portal.isStopped) {
      OpenPortal(false);
      float time = 0;
      while (time < .5f) { yield return 0; time += Time.deltaTime; }
    }
    
    ctznOnItsWay = null;
    endPoint.CitizenWantsToTeleport(ctzn.transform);
    Transform ctzntrans = ctzn.transform;
    ctzntrans.parent = null;
    // Moving the citizen 10 units down hides it before the destination takes over.
    ctzntrans.position += (ctzntrans.up*-10);
    
    endPoint.IncomingPortal(ctzn);
    
    float tailTime = 0;
    while (tailTime < 1.5f) { yield return 0; tailTime += Time.deltaTime; }
    ClosePortal();
    // Held 1.5 s longer so the portal and soloBlock clear after the citizen is gone.
    soloBlock = false;
    inUse = false;
  }
  
  public void IncomingPortal(Citizen ctzn) {
    StartCoroutine(TeleportCitizen_In(ctzn));
  }
  
  private IEnumerator TeleportCitizen_In(Citizen ctzn) {
    inUse = true;
    OpenPortal(false);
    float time = 0;
    while (time < .5f) { yield return 0; time += Time.deltaTime; }
    
    Transform ctzntrans = ctzn.transform;
    ctzntrans.position = transform.position;
    ctzntrans.parent = transform;
    ClosePortal();
    ctznOnItsWay = null;
    AddCitizen(ctzn, true);
    
    float tailTime = 0;
    while (tailTime < 1.5f) { yield return 0; tailTime += Time.deltaTime; }
    soloBlock = false;
    inUse = false;
  }
}

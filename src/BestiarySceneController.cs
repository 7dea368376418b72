/*
 * Runs a bestiary desk scene. Update eases the main camera between a zoomed-in and a zoomed-out
 * pose and, while zoomedIn is false, bobs the pedestal up and down. showCaseMob replaces the mob
 * under MobContainer with a prefab loaded from Resources and passes its MobInfo to the
 * BestiaryHUDController on the same object. DeskButtonHandler components call DeskButtonPressed,
 * DeskButtonOver and DeskButtonExit to toggle the zoom, play a mob animation, light the matching
 * gem or turn the pedestal. camState and zoomedIn are shared by Update and ZoomChangeUp, and Start
 * must run before any desk call because it finds the HUD and the gem lights.
 */
using UnityEngine;
using System.Collections.Generic;
public class BestiarySceneController : TOEMonoBehavior
{
    public Transform MobContainer;
    public Transform MobPedestal;

    public int lastPage = 25;

    private BestiaryHUDController bestiaryHUD;
	
	private Vector3 cameraZoomedInPos;
	private Vector3 cameraZoomedInRot;
	private Vector3 cameraZoomedOutPos;
	private Vector3 cameraZoomedOutRot;
    /// <summary>
    /// Divisor for the accumulated zoom time: zoomTime/ZOOM reaches 1 after 2.5 seconds, and from
    /// then on Lerp returns the target exactly.
    /// </summary>
    private const float ZOOM = 2.5f;
	private float zoomTime;
	
	private enum CAM_STATES
	{
		NONE,
		ZOOMING_IN,
		ZOOMING_OUT
	}
	
	private CAM_STATES camState;
    public Camera mainCam = null;
	
	public bool zoomedIn;
	
	private GameObject lastClickedMobControl;
	/// <summary>
	/// Factor applied to each axis of a spawned mob's local scale; at 1 the prefab keeps its own
	/// scale.
	/// </summary>
	private static float MOB_SCALE_MULT = 1;
	
	private int maxMobNdx;
	public List<BestiaryMobCard> orderedMobs;
	private int lastMobPage;
	private int cardsOnLastMobPage;
	
	private float tAngle;
	private GameObject currentMob;
	
	private Dictionary<string,Vector3[]> cardModelPlacements;
	
	private GameObject[] gemLights;

	// Use this for initialization
	void Start () {
        cameraZoomedInPos       = new Vector3(0.0f, 0.324f, -0.82f);
	    cameraZoomedInRot       = new Vector3(39.26f, 0.0f, 0.0f);
	    cameraZoomedOutPos      = new Vector3(0.0f, 0.304f, -0.79f);
	    cameraZoomedOutRot      = new Vector3(0.0f, 0.0f, 0.0f);
		// The scene opens by easing the camera into the zoomed-in pose; zoomedIn turns true only
		// when Update finishes that move.
		camState = CAM_STATES.ZOOMING_IN;
		zoomedIn = false;
		tAngle = 0;
		orderedMobs =  new List<BestiaryMobCard>();
        bestiaryHUD = this.gameObject.GetComponent<BestiaryHUDController>();
		
		// Find the gem lights
		gemLights = new GameObject[4];
		// Each of the four objects must be active in the scene when Start runs, because
		// GameObject.Find only returns active objects and the loop below dereferences every entry.
		gemLights[0] = GameObject.Find("GemSelection_Idle");
		gemLights[1] = GameObject.Find("GemSelection_Walk");
		gemLights[2] = GameObject.Find("GemSelection_Attack");
		gemLights[3] = GameObject.Find("GemSelection_Death");
		
		// All lights start off. Indices 0 to 3 are Idle, Walk, Attack and Death, the order
		// DeskButtonPressed relies on.
		foreach(GameObject go in gemLights)
		{
			go.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (camState == CAM_STATES.ZOOMING_IN)
		{
			// Lerp camera into zoomed-in position
			Vector3 currentCamPos = mainCam.transform.position;
			Quaternion currentCamRot = mainCam.transform.rotation;

			// Each frame lerps from the camera's current position rather than a fixed start, using
			// a fraction that grows with time, so the move eases out. For example, at 1.25 s the
			// fraction is 0.5 and the camera covers half of the remaining distance in that frame.
			zoomTime += Time.deltaTime;
			Vector3 newCamPos = Vector3.Lerp(currentCamPos, cameraZoomedInPos, zoomTime/ZOOM);
			mainCam.transform.position = newCamPos;
			
			// Only the x angle is driven. The difference is applied through Rotate so y and z stay
			// untouched, and the step stops once x reaches 39.26 degrees.
			if(currentCamRot.eulerAngles.x < cameraZoomedInRot.x)
			{
			Vector3 newCamRot = Vector3.Lerp(currentCamRot.eulerAngles, cameraZoomedInRot, zoomTime/ZOOM);
			float deltaRot = newCamRot.x - currentCamRot.eulerAngles.x;
			mainCam.transform.Rotate(new Vector3(deltaRot,0,0));
			}
			
			// The exact equality holds once zoomTime reaches ZOOM, because Lerp clamps its
			// fraction to 1. The state ends only when the tilt has also finished.
			if(newCamPos == cameraZoomedInPos)
			{
				if(currentCamRot.eulerAngles.x >= cameraZoomedInRot.x)
				{
						camState = CAM_STATES.NONE;
						zoomedIn = true;
				}
			}
		}
		else if (camState == CAM_STATES.ZOOMING_OUT)
		{
			// Lerp camera into zoomed-out position
			Vector3 currentCamPos = mainCam.transform.position;
			Quaternion currentCamRot = mainCam.transform.rotation;
			
			zoomTime += Time.deltaTime;
			Vector3 newCamPos = Vector3.Lerp(currentCamPos, cameraZoomedOutPos, zoomTime/ZOOM);
			mainCam.transform.position = newCamPos;
			
			// Here the tilt is lerped back toward 0. The zoom-out counts as done when the position
			// matches and x is at most 0.1 degrees.
			if(currentCamRot.eulerAngles.x > 0)
			{
			Vector3 newCamRot = Vector3.Lerp(currentCamRot.eulerAngles, cameraZoomedOutRot, zoomTime/ZOOM);
			float deltaRot = newCamRot.x - currentCamRot.eulerAngles.x;
			mainCam.transform.Rotate(new Vector3(deltaRot,0,0));
			}
			
			if(newCamPos == cameraZoomedOutPos)
			{
				if(currentCamRot.eulerAngles.x <= 0.1)
				{
						camState = CAM_STATES.NONE;
						zoomedIn = false;
				}
			}
		}
		
		// tAngle grows by 1.2 radians per second, and each frame adds 0.0002 × sin(tAngle) to the
		// pedestal's local height, so it drifts up and down around its start.
		if(MobPedestal != null)
		{
			if(!zoomedIn)
			{
			tAngle += Time.deltaTime * 1.2f;
			MobPedestal.Translate(new Vector3(0.0f, Mathf.Sin(tAngle) * 0.0002f, 0.0f),Space.Self);		
			}
		}
		
	}

   
    /// <summary>
    /// Picks the zoom direction from zoomedIn, then flips zoomedIn at once, so during a zoom-out
    /// the bob and the gem presses are already active. zoomTime is reset so the new ease restarts.
    /// currentMob is cleared, so animation presses do nothing until showCaseMob runs again, and
    /// zooming out lights the Idle gem.
    /// </summary>
    public void ZoomChangeUp()
	{
		if (zoomedIn)
		{
			camState = CAM_STATES.ZOOMING_OUT;
			gemLights[0].SetActive(true);
		}
		else
		{
			camState = CAM_STATES.ZOOMING_IN;
		}
		zoomTime = 0;
		zoomedIn = !zoomedIn;
		bestiaryHUD.noZoom();
		currentMob = null;
	}

    /// <summary>
    /// Every gem is switched off first, so at most one stays lit. Presses count only while zoomedIn
    /// is false. The pressed object is remembered so that DeskButtonOver turns the pedestal only
    /// while that same control is held.
    /// </summary>
    public void DeskButtonPressed(DeskButtonHandler buttonHandler)
    {
		foreach(GameObject go in gemLights)
		{
			go.SetActive(false);
		}
		if(!zoomedIn)
		{
			lastClickedMobControl = buttonHandler.gameObject;
		    string bName = buttonHandler.gameObject.name.ToLower();

		    // Names are compared in lower case: gem7 toggles the zoom, and gem1 to gem4 each play
		    // one animation and light the gem at the matching index.
		    if (bName == "gem7")
		    {
			    ZoomChangeUp();
		    }
		    else if(bName == "gem1")
		    {
				playMobAnimation("Idle");
				gemLights[0].SetActive(true);
		    }
		    else if(bName == "gem2")
		    {
			    playMobAnimation("Walk");
				gemLights[1].SetActive(true);
		    }
		    else if(bName == "gem3")
		    {
			    playMobAnimation("Attack");
				gemLights[2].SetActive(true);
		    }
		    else if(bName == "gem4")
		    {
			    playMobAnimation("Death");
				gemLights[3].SetActive(true);
		    }
		}
    }
	
    /// <summary>
    /// Reached every frame from OnMouseOver. While the pressed control is hovered, the pedestal
    /// turns 100 degrees per second about y: positive for a name containing "RotateLeft", negative
    /// for one containing "RotateRight".
    /// </summary>
    public void DeskButtonOver(DeskButtonHandler buttonHandler)
    {
		if(buttonHandler.gameObject == lastClickedMobControl)
		{
		  string bName = buttonHandler.gameObject.name;
		  if(bName.IndexOf("RotateLeft") > -1)
		  {
		      MobPedestal.transform.Rotate(new Vector3(0.0f, 100.0f * Time.deltaTime, 0.0f));
		  }
		  else if(bName.IndexOf("RotateRight") > -1)
		  {
		      MobPedestal.transform.Rotate(new Vector3(0.0f, -100.0f * Time.deltaTime, 0.0f));
		  }
		}
    }
	
	/// <summary>
	/// Clearing the remembered control ends any pedestal rotation until the next press.
	/// </summary>
	public void DeskButtonExit(DeskButtonHandler buttonHandler)
    {
		lastClickedMobControl = null;
    }
	
	public void showCaseMob(MobInfo nextMob)
	{
		// Destroy takes effect at the end of the frame, so childCount and the child indices stay
		// stable while this loop runs.
		for (int cNdx = 0; cNdx < MobContainer.childCount; cNdx++)
		{
		    Destroy(MobContainer.GetChild(cNdx).gameObject);
		}
		currentMob = null;
		
		MobInfo mob = nextMob; 
		
		// A null mob skips spawning but is still passed to the HUD below. A missing prefab leaves
		// currentMob null, so later animation presses have no effect.
		if(mob != null)
		{
			Debug.Log("Show case that mob!  " + mob.name);
			if(mob.prefabName != null)
			{
				Object g = Resources.Load("Prefabs/Mobs/" + mob.prefabName);
				if(g != null)
				{
					GameObject mobobj = Instantiate(g) as GameObject;
					mobobj.transform.parent = MobContainer;
					// The local position is set last and wins, which centres the mob in
					// MobContainer. It is then turned 180 degrees about y.
					mobobj.transform.position = new Vector3(0.0f,0.0f,0.0f);
					mobobj.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
					Vector3 mobScale = mobobj.transform.localScale;
					mobobj.transform.localScale = new Vector3(mobScale.x * MOB_SCALE_MULT, mobScale.y * MOB_SCALE_MULT, mobScale.z *  MOB_SCALE_MULT);
					mobobj.transform.Rotate(new Vector3(0, -180, 0));
					currentMob = mobobj;
					
					
				}
			}
		}
		
		bestiaryHUD.setMobData(mob);
	}
	
	private void playMobAnimation(string aniName)
	{
		// Plays the first animation state whose name contains aniName, so "Attack" also matches a
		// state such as "Attack01", and sets that state's clip to loop.
		if(currentMob != null && currentMob.animation != null)
		{
			Animation ani = currentMob.animation;
			foreach(AnimationState animState in ani)
			{
				if(animState.name.IndexOf(aniName) > -1)
				{
					currentMob.animation.Play(animState.name);
					currentMob.animation[animState.name].clip.wrapMode = WrapMode.Loop;
					break;
				}
			}
		}
	}
}

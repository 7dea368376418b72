/*
 * Flies a projectile along a fixed world direction each frame and destroys it once it leaves the
 * screen bounds. StartLaunch needs fireData set first: it picks the flight and hit effects from
 * fireData.tileval, attaches an inactive copy of the flight effect (or a sphere if none matches),
 * and sets speed and direction. Start activates that child, so it is shown only when StartLaunch
 * ran before Start. MissileHit spawns the hit effect without destroying the missile.
 */
using UnityEngine;

public class MissileController : TOEMonoBehavior 
{
	public float vel;
	/// <summary>
	/// Zero until StartLaunch sets it, so the missile stays put.
	/// </summary>
	Vector3 vectorDir;
	public GameObject AirParticle;
	public GameObject VoidParticle;
	public GameObject EarthParticle;
	public GameObject WaterParticle;
	public GameObject FireParticle;

	public GameObject OnHitAirParticle;
	public GameObject OnHitVoidParticle;
	public GameObject OnHitEarthParticle;
	public GameObject OnHitWaterParticle;
	public GameObject OnHitFireParticle;

	GameObject onHitParticle;
	
	public FireData fireData;
	
	GameObject particle;
	public string firedFrom = "tower";
	
	// Use this for initialization
	void Awake () {
		particle = null;
	}

	void Start () {
		gameObject.SetActive(true);

		if ( particle != null ) {
			particle.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		//make it move.
		if(isGamePaused) {
			return;
		}
		if(vel != 0 ){
			// With vel 100 and a 0.02 s frame, the missile moves 2 units.
			transform.Translate(vectorDir* vel * Time.deltaTime, Space.World);
		}
		
		//kill it if it gets off screen
		Vector3 onScreen = UnityEngine.Camera.main.WorldToScreenPoint(transform.position);
		// Left and bottom edges cut off at 0, right and top allow 100 pixels of slack.
		if(onScreen.x < 0 || onScreen.x > (Screen.width + 100) ) {
			vel = 0;
			GameObject.Destroy(gameObject);
		} else if(onScreen.y < 0 || onScreen.y > (Screen.height + 100) ) {
			vel = 0;
			GameObject.Destroy(gameObject);
		}
		
	}
	
	public void StartLaunch(FIRE_DIRECTION fd, float velocity = 100 ){
		//depending on the fire direction, move the missile
		
		if ( fireData.tileval != null ) {
			// Lowercased so "Fire" and "FIRE" both match; other names leave both effects null.
			string tileLower = fireData.tileval.ToLower();
			if ( tileLower.Equals ( "air" ) ) {
				particle = AirParticle;
				onHitParticle = OnHitAirParticle;

			} else if ( tileLower.Equals ( "void" ) ) {
				particle = VoidParticle;
				onHitParticle = OnHitVoidParticle;

			} else if ( tileLower.Equals ( "water" ) ) {
				particle = WaterParticle;
				onHitParticle = OnHitWaterParticle;

			} else if ( tileLower.Equals ( "fire" ) ) {
				particle = FireParticle;
				onHitParticle = OnHitFireParticle;

			} else if ( tileLower.Equals ( "earth" ) ) {
				particle = EarthParticle;
				onHitParticle = OnHitEarthParticle;

			}


			if ( particle != null ) {
				// Replaces the prefab reference with its instance, so later changes touch only the
				// copy.
				particle = Instantiate(particle) as GameObject;
			}else {
				particle = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			}
			
			if(particle) {

				particle.SetActive(false);
				particle.transform.parent = transform;
				particle.transform.localPosition = Vector3.zero;
				particle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}
		}
		vel = velocity;
		// FORWARD and BACKWARD use the missile's facing at launch, captured once; LEFT and RIGHT
		// are world axes.
		if(fd == FIRE_DIRECTION.LEFT) {
			vectorDir = Vector3.left;
		}
		if(fd == FIRE_DIRECTION.RIGHT) {
			vectorDir = Vector3.right;
		}
		if(fd == FIRE_DIRECTION.FORWARD) {
			vectorDir = transform.forward;
		}
		if(fd == FIRE_DIRECTION.BACKWARD) {
			vectorDir = transform.forward * -1;
		}
		
	}
	
	public void MissileHit() {

		if ( onHitParticle != null ) {
			Instantiate (onHitParticle, transform.position, transform.rotation);
		}

	}
}

/*
 * Slides a side panel in from 290 units left of its scene position at 1000 units per second
 * whenever showSlideOut is set. setBuildingInfo opens the panel, creates the building and
 * unit-cost child views on its first call, and shows the building view. setData switches to the
 * unit-cost view, so it must come after a setBuildingInfo call, because unitCostDisplay is only
 * created there.
 */
using UnityEngine;

public class RightPanelController : MonoBehaviour
{

	public GameObject UnitCostDisplay;
	public GameObject BuildingDisplayInfo;
	private UnitCostInfoController unitCostDisplay;
	private BuildingInfoDisplayController buildingDisplay;
	/// <summary>
	/// Resting x position, read in Start before the panel is moved off to the left.
	/// </summary>
	private float slideOutStartX;
	private bool showSlideOut;
	private bool hideSlideOut;

	// Use this for initialization
	void Start() {
		hideSlideOut = false;
		slideOutStartX = this.transform.localPosition.x;
		this.transform.localPosition = new Vector3(slideOutStartX - 290f, 5f, 1f);
		
	}
	
	// Update is called once per frame
	void Update() {
		if (showSlideOut) {
			float x = this.transform.localPosition.x;
			// At 60 fps each frame adds about 16.7, so the 290 gap closes in about 18 frames; the
			// else snaps exactly to rest, undoing any overshoot.
			if (x < slideOutStartX) {
				x += 1000f * Time.deltaTime;
				this.transform.localPosition = new Vector3(x, 5f, 1f);
			}
			else {
				this.transform.localPosition = new Vector3(slideOutStartX, 5f, 1f);
				showSlideOut = false;
			}
		}
		if (hideSlideOut) {
			float x = this.transform.localPosition.x;
			if (x > slideOutStartX) {
				x -= 1000f * Time.deltaTime;
				this.transform.localPosition = new Vector3(x, 5f, 1f);
			}
			else {
				this.transform.localPosition = new Vector3(slideOutStartX, 5f, 1f);
				hideSlideOut = false;
			}
		}

	}

	public void setData(ItemInfo info, BuildingInfo building) {
		if (buildingDisplay != null) {
			buildingDisplay.gameObject.SetActive(false);
		}
		unitCostDisplay.gameObject.SetActive(true);
		unitCostDisplay.setData(info, building);
	}

	public void setBuildingInfo(BuildingInfo building) {
		showSlideOut = true;
		if (buildingDisplay == null) {
			GameObject myGO = NGUITools.AddChild(this.gameObject, BuildingDisplayInfo);
			buildingDisplay = myGO.GetComponent<BuildingInfoDisplayController>();
			myGO.transform.localPosition = new Vector3(-25f, 0f, 0f);
		}
		if (unitCostDisplay == null) {
			GameObject myGO = NGUITools.AddChild(this.gameObject, UnitCostDisplay);
			// Uses the world y (position, not localPosition) with z of -2.
			myGO.transform.localPosition = new Vector3(0f, myGO.transform.position.y, -2f);
			unitCostDisplay = myGO.GetComponent<UnitCostInfoController>();
		}
		if (unitCostDisplay != null) {
			unitCostDisplay.gameObject.SetActive(false);
		}
		buildingDisplay.gameObject.SetActive(true);
		buildingDisplay.setBuildingInfo(building);
	}

	public void showOpen(bool tf) {
		showSlideOut = tf;
	}

}

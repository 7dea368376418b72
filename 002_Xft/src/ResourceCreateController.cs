using System;
using UnityEngine;

public class ResourceCreateController : MonoBehaviour
{
	public BuildingHUDManager hudManager;
	public GameObject MiddlePanelContainer;
	public ResourceIconDisplay ResourceIconDisplay;
	public void setBaseData(BuildingTypes type) { throw new NotImplementedException(); }
}

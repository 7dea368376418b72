/*
 * Awake caches the panel, label and background scaler from this object and its children; SetTarget
 * shows a citizen's name, resets the background scale and leashes to the citizen's transform.
 */
using UnityEngine;

public class CitizenNameplateManager : MonoBehaviour {
	public UIPanel _panel;
	public UILabel _label;
	public TooltipBackgroundScaler _bgScaler;
	public ThoughtLeash _leash;
	
	void Awake(){
		_panel = GetComponent<UIPanel>();
		_label = GetComponentInChildren<UILabel>();
		_bgScaler = GetComponentInChildren<TooltipBackgroundScaler>();
	}
	
	public void SetTarget(Citizen ctzn){
		_label.text = ctzn.cName;
		_bgScaler.ResetBackgroundScale();
		_leash.leash = ctzn.transform;
	}
}

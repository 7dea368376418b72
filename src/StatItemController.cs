/*
 * Fills a stat row's two child labels, StatName and StatValue, with a name and a value text.
 */
using UnityEngine;

public class StatItemController : MonoBehaviour {
	private UILabel statName;
	private UILabel statValue;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// The labels are found again on each call rather than cached in Start, so this works right
	/// after instantiation.
	/// </summary>
	public void setValues(string label, string inVal) {
		Transform trans = this.transform.FindChild("StatName");
		statName = trans.GetComponent<UILabel>();
		trans = this.transform.FindChild("StatValue");
		statValue = trans.GetComponent<UILabel>();
	
		statName.text = label;
		statValue.text = inVal;
		
	}
	
	
}

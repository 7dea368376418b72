/*
 * Moves this object's local x between an in position (slideToX) and an out position, easing toward
 * the target each frame. Start sets it sliding out, slide() picks a direction, and Update carries
 * the motion until the object arrives.
 */
using UnityEngine;

public class SliderInOut : MonoBehaviour {
	enum Sliderstates {AT_REST, SLIDE_IN, SLIDE_OUT}
	public float slideToX = .100f;
	float slideOutX = .010f;
	Vector3 destOut;
	Vector3 destIn;
	public string val;
	private float travelVal;
	private Sliderstates currState;
	// Use this for initialization
	void Start () {
		destIn = new Vector3(slideToX, this.transform.localPosition.y, this.transform.localPosition.z);
		destOut = new Vector3(slideOutX, this.transform.localPosition.y, this.transform.localPosition.z);
	
		travelVal = 0;
		currState = Sliderstates.SLIDE_OUT;
	}
	/// <summary>
	/// Updates the slider
	/// </summary>
	void Update () {
		if(currState == Sliderstates.SLIDE_IN) {
			travelVal += Time.deltaTime;
			Vector3 curPos = this.transform.localPosition;
			this.transform.localPosition = Vector3.Lerp(curPos, destIn, travelVal);
			// The check uses the position read before this frame's move, so AT_REST is set one
			// frame after arrival; once travelVal reaches 1, Lerp lands exactly on destIn.
			if(curPos.x == destIn.x) {
				currState = Sliderstates.AT_REST;
			}
		} else if(currState == Sliderstates.SLIDE_OUT ) {  
			// Sliding out advances at half the slide-in rate.
			travelVal += Time.deltaTime * .5f;
			Vector3 curPos = this.transform.localPosition;
			this.transform.localPosition = Vector3.Lerp(curPos, destOut,  travelVal);
			if(curPos.x == destOut.x) {
				currState = Sliderstates.AT_REST;
			}
		}  
	
	}
	
	/// <summary>
	/// Slides the panel either out or in.
	/// </summary>
	public void slide(bool inout) {
		Vector3 curPos = this.transform.localPosition;
		// travelVal starts from how far x already is along: x 0.05 with slideToX 0.1 gives 0.5,
		// and sliding out turns that into 1 - 0.5 = 0.5.
		travelVal = (curPos.x / (slideToX));
		
		if(inout == true) {
			currState = Sliderstates.SLIDE_IN;
		} else {
			currState = Sliderstates.SLIDE_OUT;
			travelVal = 1-travelVal;
		}
		travelVal = Mathf.Abs(travelVal);
	}
	
}

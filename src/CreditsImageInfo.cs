using UnityEngine;

[System.Serializable]
public class CreditsImageInfo
{
	/// <summary>
	/// Transitions use currentState += 1, so this declaration order is the sequence the image
	/// passes through.
	/// </summary>
	public enum ImageState
	{
		OFFSCREEN,
		MOVING_ONSCREEN,
		MOVING_ONSCREEN_LBL,
		AT_REST,
		FADING_OUT_REPOND,
		FADING_OUT,
		COMPLETE,
	}
	
	// Unity3D Config Data
	public Texture2D image;					// Image to display (only on first wave)
	public string text;						// Image's description
	
	// States
	[System.NonSerialized] public ImageState currentState = ImageState.OFFSCREEN;
	
	// NGUI
	[System.NonSerialized] public Transform imageMvTrans;
	[System.NonSerialized] public UITexture uiTexture;
	[System.NonSerialized] public Transform labelTrans;
	[System.NonSerialized] public UILabel uiLabel;

	
	// Data Handling. Controls how once taken onscreen, how long before doing something.
	[System.NonSerialized] Vector3 setRotationTo;
	
	// Speed Handling. Don't want hard coded values were possible.
	private static readonly float MOVE_SPEED = 10;
	private static readonly float REST_TIME = 7.5f;
	/// <summary>
	/// Applied once per call, not scaled by time. Going from alpha 1 to 0 takes 100 calls.
	/// </summary>
	private static readonly float FADE_SPEED = -0.01f;
	private static readonly Vector2 FINAL_ROT = new Vector2(-5, 5); // -5 angle to 5
	private static readonly float LABEL_SPEED_MULTIPLIER = 2.5f;
	private static readonly float SPIN_DIRECTION = 1f;

	private float myRestTime;

	/// <summary>
	/// Binds the widgets and resets the image's alpha and rest time, so an info object can be
	/// started again.
	/// </summary>
	public void Go(UITexture uit, UILabel uil)
	{
		uiTexture = uit;
		uiLabel = uil;
		imageMvTrans = uiTexture.transform;
		labelTrans = uiLabel.transform;
		
		// Set Image
		uiTexture.mainTexture = image;
		
		// Make perfect for draw
		uiTexture.MakePixelPerfect();
		
		// Set Text of Label
		uiLabel.text = text;
		
		// Set to start movign onscreen
		currentState = ImageState.MOVING_ONSCREEN;
		
		// Make sure its fully visible, id est: alpha 1.
		uiTexture.alpha = 1.0f;
		uiLabel.alpha = 1.0f;
		
		myRestTime = REST_TIME;
	}
	
	/// <summary>
	/// dTime is not used, so the step size is per call. Any state other than MOVING_ONSCREEN moves
	/// the label, so only call this during the two moving states.
	/// </summary>
	public void UpdateMovement(float dTime)
	{
		Vector3 targetPosition = Vector3.zero;
		float moveSpeed = MOVE_SPEED;
		
		if (currentState == ImageState.MOVING_ONSCREEN)
		{
			// Move Image to screen.
			imageMvTrans.localPosition = CricketsUtilities.Unity3DUtils.MoveToPoint(imageMvTrans.localPosition, targetPosition, moveSpeed);
			// Spins 10 degrees per call while flying in.
			imageMvTrans.Rotate(new Vector3(0, 0, SPIN_DIRECTION * MOVE_SPEED), Space.Self);

			// The state advances only once the position equals the target exactly.
			if (imageMvTrans.localPosition == targetPosition)
			{
				// Set rotation so it stops at right point
				imageMvTrans.localRotation = Quaternion.Euler(0, 0, Random.Range(FINAL_ROT.x, FINAL_ROT.y));
				
				currentState += 1;
			}
		}
		else
		{
			// Move Label to center.
			labelTrans.localPosition = CricketsUtilities.Unity3DUtils.MoveToPoint(labelTrans.localPosition, targetPosition, moveSpeed * LABEL_SPEED_MULTIPLIER);
			if (labelTrans.localPosition == targetPosition)
			{
				currentState += 1;
			}
		}
	}

	public void UpdateRest(float dTime)
	{
		// Rest, let the image and the label rest for a period. Then get away.
		myRestTime -= dTime;
		if (myRestTime <= 0)
		{
			// Start fading out? Or fading out and responding?
			currentState += 1;
			myRestTime = REST_TIME;
		}
	}

	/// <summary>
	/// Returns true only on the call where a FADING_OUT_REPOND fade reaches reachPerc. After that
	/// it fades on to COMPLETE. For example, reachPerc 0.5 returns true after 50 calls from alpha
	/// 1.
	/// </summary>
	public bool UpdateFadeOut(float reachPerc) // need percentage for if you're fading out with call of respond.
	{
		// Fade out by changing alpha
		float newAlpha = uiLabel.alpha + FADE_SPEED;
		uiLabel.alpha = newAlpha;
		uiTexture.alpha = newAlpha;
		
		if (currentState == CreditsImageInfo.ImageState.FADING_OUT_REPOND && 
		    newAlpha <= reachPerc)
		{
			// Fading out, respond now regardless!
			currentState += 1;
			return true;
		}
		else if (currentState == CreditsImageInfo.ImageState.FADING_OUT && newAlpha <= 0)
		{
			currentState += 1;
		}
		
		return false;
	}

	public void SetLocalPositions(Vector3 img, Vector3 lbl)
	{
		imageMvTrans.localPosition = img;
		labelTrans.localPosition = lbl;
		// Clears the spin so the next fly-in starts upright.
		imageMvTrans.localRotation = Quaternion.identity;
	}
}

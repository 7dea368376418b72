/*
 * Runs one citizen in the scene: it stores personal info and the region slot it was placed in,
 * holds at most one action at a time, shows thought bubbles and a shared nameplate, and plays
 * voice clips. SetCitizen reads the gender and species set by SetPersonalInfo, so calling it first
 * leaves them null and culture setup runs. Actions come either from BuildAction, which builds one
 * from game data, or from another citizen's handler through ReceiveActionRequest. Update shows or
 * hides a single nameplate shared by all citizens as the mouse ray moves over this citizen's
 * collider.
 */
using UnityEngine;
using System;
using CricketsUtilities;
using System.Xml.Serialization;

public class Citizen : TOEMonoBehavior
{
	[HideInInspector]
	public CitizenRegion region;

	[HideInInspector]
	public CitizenController controller;

	public CitizenAction currentAction;

	[HideInInspector]
	public CitizenRegionPosition regionPosition;

	/// <summary>
	/// Shared by every citizen: the first ShowNamePlate(true) creates it, and later calls move it
	/// to whichever citizen is showing it.
	/// </summary>
	[HideInInspector]
	public static CitizenNameplateManager NameplateManager;

	public string cName;

	private string gender;

	private string species;

	[HideInInspector]
	public string troop;

	/// <summary>
	/// The x and y bounds passed to RandomRange to pick each bubble's display timer.
	/// </summary>
	private static UnityEngine.Vector2 BUBBLE_DISPLAYRNG = new UnityEngine.Vector2(5.0f, 10.0f);

	public bool isOnScreen;

	/// <summary>
	/// True while any citizen shows the plate; Update on other citizens won't take the plate until
	/// it is hidden.
	/// </summary>
	private static bool aNamePlateIsUp = false;

	[HideInInspector]
	public bool hasSign;

	[HideInInspector]
	public bool hasWeapon;

	[HideInInspector]
	public bool hasWand;

	private ThoughtBubble currentBubble;

	[HideInInspector]
	public bool bubble;

	private bool viewingNamePlate;

	void Awake()
	{
		controller = gameObject.AddComponent<CitizenController>();
	}

	public void SetCitizen( CitizenRegion region, CITIZEN_ACTION setAction, CitizenRegionPosition crPos)
	{
		this.region = region;
		this.regionPosition = crPos;

		// Culture setup is skipped only when gender is "Male" and species is "Human"; the troop
		// overload sets both empty, so troop citizens always get it.
		if ( gender != "Male" || species != "Human")
		{
			controller.SetupCultureInfo();
		}

		hasSign = crPos.hasSign;
		hasWeapon = crPos.hasWeapon;
		hasWand = crPos.hasWand;
		
		BuildAction( setAction);
	}

	public void SetPersonalInfo( string n, string g, string s)
	{
		cName = n;
		gender = g;
		species = s;

		troop = string.Empty;
	}

	public void SetPersonalInfo( string n, string troop)
	{
		this.troop = troop;

		cName = n;

		species = string.Empty;
		gender = string.Empty;
	}

	public void BuildAction( CITIZEN_ACTION action)
	{
		// A held action is kept, so repeat calls do nothing until ActionCancelled clears the
		// field.
		if ( currentAction != null)
		{
			return;
		}

		CitizenActionInfo info = getGameData().citizenDataManager.GetCitizenActionInfo( action.ToString());
		// With no data for the action's name, only a log is written and currentAction stays null.
		if ( info == null)
		{
			Debug.Log("Couldn't find action data for " + action.ToString());
			return;
		}

		currentAction = new CitizenAction( this);
		currentAction.LoadAction( info);
		currentAction.BuildAction();
	}

	public string _Gender
	{
		get {return gender;}
	}

	public string _Name
	{
		get {return cName;}
	}

	public string _Species
	{
		get {return species;}
	}

	public bool AWildThoughtAppears(GameObject thoughtBubbleObj)
	{
		// Off screen the bubble object is left untouched and the caller still owns it.
		if ( !isOnScreen)
		{
			return false;
		}

		ThoughtBubble bubble = thoughtBubbleObj.GetComponent<ThoughtBubble>();

		Transform bubbleTransform = thoughtBubbleObj.transform;
		hookObject[] hooks = gameObject.GetComponentsInChildren<hookObject>();
		for ( int i = 0; i < hooks.Length; i++)
		{
			if ( hooks[i].hookName == "head root")
			{
				bubbleTransform.parent = hooks[i].transform;
				break;
			}
		}

		// This only catches a missing hook if the bubble arrived without a parent.
		if ( bubbleTransform.parent == null)
		{
			Debug.Log("Can't find head root for thought bubble placement.", gameObject);
			GameObject.Destroy(thoughtBubbleObj);
			return false;
		}

		// Zeroing under the head and then reparenting to the root keeps the head's world position
		// while the bubble follows the citizen's root.
		bubbleTransform.localPosition = Vector3.zero;
		bubbleTransform.parent = transform;

		thoughtBubbleObj.GetComponent<FaceCamera>().faceCamera = controller.getTheCamera();

		bubble.SetStartScale();
		bubble.timer = Unity3DUtils.RandomRange( BUBBLE_DISPLAYRNG);
		bubble.ShowBubble();

		bubble.ctzn = this;
		this.bubble = true;
		currentBubble = bubble;
		return true;
	}

	public void VoiceSoundFX( CitizenThoughtInfo thoughtInfo)
	{
		if (!getGM().globalData.ctznVoiceOn)
		{
			return;
		}

		string spoken = thoughtInfo.getVoiceOver( gender);

		if ( string.IsNullOrEmpty( spoken))
		{
			// For example, gender "Female" with no voice-over gives "female_murmur", and an empty
			// gender gives "male_murmur".
			spoken = ( ( gender != string.Empty) ? gender.ToLower(): "male") + "_murmur";
		}
		
		string SOUNDPATH = "Sounds/voice_over/";
		
		spoken = SOUNDPATH + spoken;
		
		// Any path containing "murmur" is played for exactly 3.0 seconds.
		if (spoken.Contains("murmur"))
		{
			AudioSceneController.getController("voice").playClipExactLength(spoken, 3.0f);
		}
		else
		{
			AudioSceneController.getController("voice").playClip(spoken);
		}
	}

	public void EndVoiceSoundFX()
	{
		// Rebuilds the same murmur path as the fallback in VoiceSoundFX, such as
		// "Sounds/voice_over/male_murmur", so that clip is the one stopped.
		string spoken = "Sounds/voice_over/{GENDER}_murmur";
		string murmurGender = ( !string.IsNullOrEmpty( gender)) ? gender.ToLower() : "male";
		AudioSceneController.getController("voice").stopClip( spoken.Replace("{GENDER}", murmurGender));
	}

	public void SetupNamePlate( GameObject namePlate)
	{
		NameplateManager = namePlate.AddComponent<CitizenNameplateManager>();

		// With no "head root" hook, the leash stays on the plate's own transform.
		Transform myHead = namePlate.transform;
		hookObject[] hooks = gameObject.GetComponentsInChildren<hookObject>();
		for ( int i = 0; i < hooks.Length; i++)
		{
			if ( hooks[i].hookName == "head root")
			{
				myHead = hooks[i].transform;
				break;
			}
		}

		namePlate.transform.localPosition = Vector3.zero;

		NameplateManager._leash = namePlate.AddComponent<ThoughtLeash>();
		NameplateManager._leash.offset = normalPlateOffset;
		NameplateManager._leash.leash = myHead;
	}

	private Vector3 normalPlateOffset = new Vector3( 0.0f, 0.65f, 0.0f);

	public void ShowNamePlate( bool show)
	{
		if (NameplateManager == null)
		{
			if ( show)
			{
				SetupNamePlate( CitizenManager.buildNamePlate( transform.position, cName));
			}
			else
			{
				return;
			}
		}
		else if (NameplateManager._leash.leash != this.transform && show)
		{
			NameplateManager.SetTarget( this);
		}

		float alpha = show ? 1.0f : 0.0f;
		// The pop sounds only when this citizen goes from hidden to shown.
		if ( show && !viewingNamePlate)
		{
			AudioSceneController.getController("sound").playClip("Sounds/UI/soft_pop");
		}

		viewingNamePlate = show;
		aNamePlateIsUp = show;

		NameplateManager._panel.alpha = alpha;

		// The plate sits above the bubble unless there is none or it is open as a modal.
		Vector3 thoughtOffset = ( currentBubble != null && currentBubble.displayState != ThoughtBubble.DisplayState.MODAL_OPEN) ? currentBubble.getNamePlateOffset() : normalPlateOffset;

		NameplateManager._leash.offset = thoughtOffset;
	}

	private Vector3 prevSeenMousePosition = Vector3.zero;
	private void Update()
	{
		if ( isModalOpen())
		{
			return;
		}

		// Work happens only when the shared mouse position changed since this citizen last
		// checked.
		if ( CitizenManager.currentMousePosition != prevSeenMousePosition)
		{
			prevSeenMousePosition = CitizenManager.currentMousePosition;

			bool sliderOut = NavMenuManager.SliderOut;

			Ray rayMouse = Camera.main.ScreenPointToRay( prevSeenMousePosition);
			RaycastHit hitInfo;
			if ( collider.Raycast( rayMouse, out hitInfo, Mathf.Infinity))
			{
				if ( sliderOut)
				{
					if ( viewingNamePlate)
					{
						ShowNamePlate( false);
					}
				}
				else if ( !viewingNamePlate && !aNamePlateIsUp)
				{
					ShowNamePlate( true);
				}
				else if (viewingNamePlate && currentBubble != null)
				{
					ShowNamePlate( true);
				}
			}
			else
			{
				if ( viewingNamePlate)
				{
					ShowNamePlate( false);
				}
			}
		}
	}
	
	public void ReceiveActionRequest( CitizenActionHandler handler)
	{
		// Only citizens that are idle or have no action accept requests, and only if the handler
		// still has room.
		if ( currentAction == null || currentAction.action == CITIZEN_ACTION.IDLE)
		{
			if ( handler.ConfirmRequest(this))
			{
				// Passing true leaves currentAction as it is; the next line replaces it.
				DestroyCurrentAction( true);

				currentAction = handler._action;
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}
	}

	public void ActionRequestError( CitizenAction action, CitizenActionRequestError error)
	{
		Debug.Log("ActionRequestError", gameObject);
	}

	public void ActionCompleted( CitizenAction action = null)
	{

	}

	public void ActionCancelled()
	{
		currentAction = null;
	}

	public void DestroyCurrentAction( bool justDestroyHandler = false)
	{
		if ( currentAction == null)
		{
			return;
		}
		
		// With the default false, currentAction is cleared through ActionCancelled; true does
		// nothing.
		if ( !justDestroyHandler)
		{
			ActionCancelled();
		}
	}
}

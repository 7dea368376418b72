/*
 * Forwards mouse events on a desk control's collider to the BestiarySceneController found on
 * "_GameLogic" at Start. A press goes to DeskButtonPressed, hovering each frame goes to
 * DeskButtonOver, and both exit and release go to DeskButtonExit, which ends pedestal rotation.
 */
using UnityEngine;

public class DeskButtonHandler : MonoBehaviour
{
    public BestiarySceneController sceneControl;
    // Use this for initialization
    void Start()
    {
        sceneControl = GameObject.Find("_GameLogic").GetComponent<BestiarySceneController>();
    }

    // Update is called once per frame
    void Update()
    {
	
    }
	
	void OnMouseDown()
    {
      if (sceneControl)
      {
          sceneControl.DeskButtonPressed(this);
      }
    }
	
	void OnMouseOver()
    {
      if (sceneControl)
      {
          sceneControl.DeskButtonOver(this);
      }
    }
	
	void OnMouseExit()
    {
      if (sceneControl)
      {
          sceneControl.DeskButtonExit(this);
      }
    }
	
	void OnMouseUp()
    {
      sceneControl.DeskButtonExit(this);
    }
	
}

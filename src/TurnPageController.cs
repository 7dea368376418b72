/*
 * Plays curl and turn animations from this object's Animation for one side of a book, and plays a
 * page-turn sound. Turn flips isRightSide, so the next call uses the other side's clips. Curl is
 * skipped while any animation plays, while isTurning checks only the two turn clips.
 */
using UnityEngine;

public class TurnPageController : MonoBehaviour
{
    public bool isRightSide = false;
    
    bool isMouseOver = false;
    
    AudioSceneController audioCtrlr;
	// Use this for initialization
	void Start ()
    {
        // Turn uses this controller, so Start must have run before any page turns.
        audioCtrlr = AudioSceneController.getController("sound");
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    
    public bool isTurning()
    {
        Animation thisAnim = animation;

        return thisAnim.IsPlaying("TurnRightPage") || thisAnim.IsPlaying("TurnPageLeft");
    }

    public void Curl()
    {
        if (animation.isPlaying)
            return;
        
        if (isRightSide)
            animation.Play("CurlRightPage");
        else
            animation.Play("CurlLeftPage");        
    }
    
    public void Turn()
    {
       if (isRightSide)
            animation.Play("TurnRightPage");
       else
            animation.Play("TurnPageLeft");

        isRightSide = !isRightSide;
        
        // Random.Range with integer arguments excludes the upper bound, so this gives 1 to 4; a
        // result of 3, for example, plays "Page Turn 3".
        int rndPage = Random.Range(0, 4) + 1;
        
        audioCtrlr.playClip("Sounds/Bestiary/Page Turn " + rndPage, -1, 0, 0);
    }
}

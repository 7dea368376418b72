/*
 * Flies the main camera along the intro path and then loops it. When a path ends, ContinuePath
 * hands over the loop path once and afterwards returns the current path again.
 */
using UnityEngine;

public class CreditsFlyCameraSetup : MonoBehaviour {

	public Camera mainCamera;
	public PathBuilder intoPath, loopPath;
	private FollowPath mover;
	private bool introPath = true;

	// Use this for initialization
	void Start () {
		mover = mainCamera.gameObject.AddComponent<FollowPath>();
		mover.path = intoPath.paths[0];
		mover.pathEndedCallback = ContinuePath;
		mover.Pause = false;
	}
	
	public Pather.Path ContinuePath()
	{
		if(introPath)
		{
			introPath = false;
			return loopPath.paths[0];
		} 
		
		return mover.path;
	}
}

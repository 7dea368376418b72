using UnityEngine;

/// <summary>
/// This component holds no state, and every handler in it is empty.
/// </summary>
public class DeskGemController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseOver()
	{
	}
}

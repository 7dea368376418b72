using UnityEngine;

public class BookClickHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Relays mouse events to HandleMouse* methods on ancestors, passing itself.
	/// </summary>
	void OnMouseDown()
	{
		SendMessageUpwards("HandleMouseDown", this);
	}
	
	void OnMouseEnter()
	{
		SendMessageUpwards("HandleMouseEnter", this);
	}
	
	void OnMouseExit()
	{
		SendMessageUpwards("HandleMouseExit", this);
	}
}

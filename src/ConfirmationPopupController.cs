using UnityEngine;

public class ConfirmationPopupController : TOEMonoBehavior 
{
	public UILabel Title;
	public UILabel Message;
	public UILabel Button1Label;
	public UILabel Button2Label;
	
	
	/// <summary>
	/// The button index is 0 for OK and 1 for Cancel. With no callback set, clicks do nothing.
	/// </summary>
	public delegate void ButtonCallback(int button);
	
	public ButtonCallback callback;
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OKClicked()
	{
		if(callback != null)callback(0);
	}
	
	public void CancelClicked()
	{
		if(callback != null)callback(1);
	}
}

/// <summary>
/// Generic NGUI button. setText and setSprite update child objects named "Label" and "Sprite".
/// Clicks go to buttonClickHandler or otherwise bubble up as OnButtonClick. Hovering sends
/// OnButtonUIHoverOn or OnButtonUIHoverOff upward, and toolTipValue drives the shared tooltip.
/// </summary>
public class ButtonUI : UnityEngine.MonoBehaviour
{
	public delegate void BUTTON_PRESS_HANDLER(ButtonUI button);
	
	public ButtonUI.BUTTON_PRESS_HANDLER buttonClickHandler;
	public string val;
	public string toolTipValue;
	public string lblVal;
	public bool hoverState;
	
	void Start()
	{
		hoverState = false;
	}
	
	public void setText(string txt)
	{
		UnityEngine.Transform child = transform.Find("Label");
		if (child)
		{
			UILabel lbl = child.gameObject.GetComponent<UILabel>();
			
			if (lbl)
			{
				lbl.text = txt;	
			}
		}
		
		// val is updated even when there is no Label child.
		val = txt;
	}
	
	public void setSprite(string spriteName)
	{
		UnityEngine.Transform child = transform.Find("Sprite");
		if (child)
		{
			UISprite sprite = child.gameObject.GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.spriteName = spriteName;
			}
		}
	}
	
	void OnClick()
	{
		// Only counts when the left mouse button was released this frame; OnClick messages from
		// other sources are ignored.
		if (UnityEngine.Input.GetMouseButtonUp(0))
		{
			if (buttonClickHandler != null)
			{
				buttonClickHandler(this);
			}
			else
			{
				SendMessageUpwards("OnButtonClick", this, UnityEngine.SendMessageOptions.DontRequireReceiver);	
			}
		}
	}
	
	void OnTooltip(bool over)
	{
		// With no tooltip text the shared tooltip is neither shown nor hidden.
		if (toolTipValue != null)
		{
			if (over)
			{
				UITooltip.ShowText(toolTipValue);
				UITooltip instance = UITooltip.getInstance();
				
				if (instance)
				{
					UnityEngine.Vector2 pos = instance.uiCamera.WorldToScreenPoint(transform.position);
				}
			}
			else
			{
				UITooltip.ShowText(null);
			}
		}
	}
	
	void OnHover(bool tf)
	{
		hoverState = tf;
		
		if (tf)
		{
			SendMessageUpwards("OnButtonUIHoverOn", this, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SendMessageUpwards("OnButtonUIHoverOff", this, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
}

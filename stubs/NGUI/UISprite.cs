// Stands in for NGUI's UISprite (NGUI 2.x): holds the name of its atlas sprite; nothing is drawn.
public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

// Stands in for NGUI's UILabel (NGUI 2.x): holds its text; nothing is drawn.
public class UILabel : UIWidget
{
	public string text { get; set; }
}

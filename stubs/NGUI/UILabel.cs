// Stands in for NGUI's UILabel (NGUI 2.x): holds its text (empty at first, as in NGUI); nothing is drawn.
public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value; } }
}

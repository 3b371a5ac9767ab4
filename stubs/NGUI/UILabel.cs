// Stand-in for NGUI's UILabel (replaces NGUI): keeps the label's text and font; no rendering.
public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
}

// Stand-in for NGUI (UI toolkit): UILabel, a text widget that keeps its text.
public class UILabel : UIWidget
{
	public string text = "";
}

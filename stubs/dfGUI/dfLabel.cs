// Stand-in for dfLabel (Daikon Forge dfGUI): a text control.
public class dfLabel : dfControl
{
	public string Text = string.Empty;
	public float TextScale = 1f;
}

// Stand-in for dfTextbox (Daikon Forge dfGUI): a text entry control.
public class dfTextbox : dfControl
{
	public string Text = string.Empty;
}

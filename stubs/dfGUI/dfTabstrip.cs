// Stand-in for dfTabstrip (Daikon Forge dfGUI): a tab bar that keeps which tab is selected.
public class dfTabstrip : dfControl
{
	public int SelectedIndex;
}

// Stand-in for dfPanel (Daikon Forge dfGUI): a container control.
public class dfPanel : dfControl
{
}

// Stand-in for dfTouchInput (Daikon Forge dfGUI): the touch input manager, named only by an alias.
public class dfTouchInput
{
}

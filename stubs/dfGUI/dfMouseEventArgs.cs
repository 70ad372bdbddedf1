// Stand-in for dfMouseEventArgs (Daikon Forge dfGUI): the argument of a click event.
public class dfMouseEventArgs
{
}

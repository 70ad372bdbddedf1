// Stand-in for dfGestureState (Daikon Forge dfGUI): the state of a gesture.
public enum dfGestureState
{
	None
}

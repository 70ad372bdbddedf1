// Stand-in for dfMouseTouchInputSource (Daikon Forge dfGUI): touches simulated with the mouse, with the two modifier modes.
public class dfMouseTouchInputSource : IDFTouchInputSource
{
	public bool MirrorAlt;
	public bool ParallelAlt;
}

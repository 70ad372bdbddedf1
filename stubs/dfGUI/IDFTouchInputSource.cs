// Stand-in for IDFTouchInputSource (Daikon Forge dfGUI): a source of touches.
public interface IDFTouchInputSource
{
}

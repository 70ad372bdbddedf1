// Stand-in for dfTouchInputSourceComponent (Daikon Forge dfGUI): a component that supplies a touch source.
using UnityEngine;

public abstract class dfTouchInputSourceComponent : MonoBehaviour
{
	public abstract IDFTouchInputSource Source { get; }
}

// Stand-in for dfTweenPlayableBase (Daikon Forge dfGUI): the base of everything that can be played as a tween.
using UnityEngine;

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public abstract void Play();
}

// Stand-in for dfTweenVector3 (Daikon Forge dfGUI): a tween of a Vector3 member.
using UnityEngine;

public class dfTweenVector3 : dfTweenComponent<Vector3>
{
	protected override Vector3 Lerp(Vector3 from, Vector3 to, float t)
	{
		return from + (to - from) * t;
	}
}

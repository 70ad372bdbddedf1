// Stand-in for dfTweenFloat (Daikon Forge dfGUI): a tween of a float member.
using UnityEngine;

public class dfTweenFloat : dfTweenComponent<float>
{
	protected override float Lerp(float from, float to, float t)
	{
		return Mathf.Lerp(from, to, t);
	}
}

// Stand-in for dfTweenColor32 (Daikon Forge dfGUI): a tween of a Color32 member.
using UnityEngine;

public class dfTweenColor32 : dfTweenComponent<Color32>
{
	protected override Color32 Lerp(Color32 from, Color32 to, float t)
	{
		return new Color32((byte)Mathf.Lerp(from.r, to.r, t), (byte)Mathf.Lerp(from.g, to.g, t), (byte)Mathf.Lerp(from.b, to.b, t), (byte)Mathf.Lerp(from.a, to.a, t));
	}
}

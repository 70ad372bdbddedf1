// Stand-in for dfTweenGroup (Daikon Forge dfGUI): a list of tweens played together.
using System.Collections.Generic;

public class dfTweenGroup : dfTweenPlayableBase
{
	public List<dfTweenPlayableBase> Tweens = new List<dfTweenPlayableBase>();

	public override void Play()
	{
		foreach (var tween in Tweens)
		{
			if (tween != null)
			{
				tween.Play();
			}
		}
	}
}

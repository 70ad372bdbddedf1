// Stand-in for dfButton (Daikon Forge dfGUI): a button control with its background sprite and colour.
using UnityEngine;

public class dfButton : dfControl
{
	public string BackgroundSprite = string.Empty;
	public Color32 NormalBackgroundColor = new Color32(255, 255, 255, 255);
}

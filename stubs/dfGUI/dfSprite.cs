// Stand-in for dfSprite (Daikon Forge dfGUI): a control showing one atlas sprite, filled up to FillAmount.
public class dfSprite : dfControl
{
	public string SpriteName = string.Empty;
	public float FillAmount = 1f;
}

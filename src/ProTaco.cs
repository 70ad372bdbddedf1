/// <summary>
/// Holds one static integer, scid, that starts at zero and is shared by all code.
/// </summary>
public class ProTaco
{
	public static int scid = 0;
}

/// <summary>
/// Holds one shared static counter, scid, starting at zero.
/// </summary>
public class BonusTaco
{
	public static int scid = 0;
}

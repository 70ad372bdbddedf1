/// <summary>
/// Holds one shared static integer, scid, starting at zero.
/// </summary>
public class Pickup_Present
{
	public static int scid = 0;
}

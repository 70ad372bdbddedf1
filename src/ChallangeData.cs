/// <summary>
/// Holds one game type number, set at construction.
/// </summary>
public class ChallangeData
{
	public int gameType;

	public ChallangeData(int gametype)
	{
		gameType = gametype;
	}
}

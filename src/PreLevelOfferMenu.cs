/// <summary>
/// Offer screen shown before a level: the same screen as PreLevelMenu, whose continue loads the
/// current level.
/// </summary>
public class PreLevelOfferMenu : PreLevelMenu
{
}

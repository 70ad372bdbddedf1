/// <summary>
/// The same loading overlay as LoadingScreen_Zalrizo.
/// </summary>
public class LoadingScreen_TorlaNex : LoadingScreen_Zalrizo
{
}

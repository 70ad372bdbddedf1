/// <summary>
/// Media screen, the default menu after a media cutscene: the same page as AboutPage, whose back
/// button returns to the start menu.
/// </summary>
public class MediaMenu : AboutPage
{
}

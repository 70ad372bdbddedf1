/// <summary>
/// Media viewer: the same page as AboutPage, whose back button returns to the start menu.
/// </summary>
public class MediaViewer : AboutPage
{
}

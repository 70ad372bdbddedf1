/*
 * Shows a paged, swipeable carousel of downloaded ad images with a back button, drawn as sprites
 * on one SpriteCollection HUD layer. Setup builds the shared background, title, loading and back
 * sprites and places them through Redraw. The component's coroutine then polls input at the end of
 * every frame and, shortly after the first frame, starts GetAdList. GetAdList loads each image
 * from a local cache or the network, then creates one icon and one page dot per image. Scroll
 * state lives in the static TouchX: DoClick moves it while the mouse is held, DoUpdate eases it
 * toward a page boundary after release, and UpdateIcons turns it into icon positions, fades and
 * dots.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.XPath;

public class MoreMuckMenu : MonoBehaviour
{

    public static Sprite BG;
    public static Sprite ButtonBack;

    public static Sprite ImgActivePage;

    public static Sprite TitleMore;
    public static Sprite TitleMuck;

    public static Sprite Loading;

    /// <summary>
    /// Keyed by page index 0 to TotalPages-1 and stay null until GetAdList fills them, so DoClick
    /// checks Icons for null before use.
    /// </summary>
    public static Dictionary<int, Sprite> Icons;
    public static Dictionary<int, Sprite> InactivePages;
    /// <summary>
    /// Page spacing as a fraction of screen width: on a 1000-pixel-wide screen, neighbouring icons
    /// sit 620 pixels apart.
    /// </summary>
    public static float dMod = 0.62f;

    /// <summary>
    /// AdURLs, ImageURLs and ImageNames are read with the same page index, so entry i of each must
    /// describe the same ad.
    /// </summary>
    public static List<string> AdURLs;
    public static List<string> ImageURLs;
    public static List<string> ImageNames;
    public static List<Texture2D> Images;
    public static int TotalPages;

    public static int HUDLayer;
    public static float activePage;

    /// <summary>
    /// Horizontal scroll offset in pixels: 0 shows page 0, and page i is centred when TouchX equals
    /// -i * pageWidth.
    /// </summary>
    public static float TouchX;
    /// <summary>
    /// Sign of the last drag (+1 or -1), which sets the direction DoUpdate eases in after release.
    /// </summary>
    public static float TouchXAccel;
    public static float lastDistance;

    public static bool Holding = false;
    /// <summary>
    /// Seconds the current press has lasted; a release under 1 second can open an ad.
    /// </summary>
    public static float HoldCounter;
    public static float TimeStarted;

    public static bool SetupCompleted;
    protected bool adListRequested, Tapped;
    protected float startTime;

    protected Vector2 mouseDown;
    protected Vector2 mouseUp;
    protected Vector2 mouseHold;
    /// <summary>
    /// DoUpdate samples these around each DoClick call, so a press or release is seen on exactly
    /// one frame.
    /// </summary>
    protected bool mouseDownLastFrame = false;
    protected bool mouseDownThisFrame = false;
    private static Material mTitleAtlas;

    /// <summary>
    /// Returns the new HUD layer index. Because ResetPositions runs after activePage is computed,
    /// activePage and TouchX always end at 0. Every sprite created here must exist before Redraw,
    /// DoClick or Close use it.
    /// </summary>
    public static int Setup()
    {
        Material mBG = Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;

        mTitleAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;

        int hudLayer = SpriteCollection.AddLayer();
        HUDLayer = hudLayer;

        BG = new Sprite(mBG);
        SpriteCollection.PushBack(hudLayer, BG);
        BG.TexturePosition = new Rect(0, 0, 1024, 1024);

        ButtonBack = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(hudLayer, ButtonBack);
        ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);

        TimeStarted = Time.time;

        activePage = Mathf.Round(Mathf.Abs(TouchX) / Screen.width);
        Holding = false;

        TitleMore = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(hudLayer, TitleMore);
        TitleMore.TexturePosition = GUIAtlas.TitleAtlas_TEXT_MoreTitle;

        TitleMuck = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(hudLayer, TitleMuck);
        TitleMuck.TexturePosition = GUIAtlas.TitleAtlas_TEXT_MuckTitle;

        Loading = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(hudLayer, Loading);
        Loading.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading;

        ResetPositions();
        Redraw(Screen.width, Screen.height);
        SetupCompleted = true;

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            CritterEscape.NewAdsExist = false;
        }

        return hudLayer;
    }

    /// <summary>
    /// Rect y values count from the top of the screen, so the back button's centre sits 70 scaled
    /// units in from the left and bottom edges. The two title halves leave a 10-unit scaled gap
    /// around centerX: TitleMore ends 5 units left of it and TitleMuck starts 5 units right of it.
    /// </summary>
    public static void Redraw(int screenWidth, int screenHeight)
    {
        float width = screenWidth;
        float height = screenHeight;
        float centerX = width * 0.5f;
        float centerY = height * 0.5f;

        float aspectX = GUIAtlas.AspectMod.x;
        float aspectY = GUIAtlas.AspectMod.y;

        BG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);

        ButtonBack.ScreenPosition = new Rect((70f - ButtonBack.TexturePosition.width * 0.5f) * aspectX, height - ((70f + ButtonBack.TexturePosition.height * 0.5f) * aspectY), ButtonBack.TexturePosition.width * aspectX, ButtonBack.TexturePosition.height * aspectY);

        TitleMore.ScreenPosition = new Rect(centerX - (TitleMore.TexturePosition.width + 5f) * aspectX, 20f * aspectY, TitleMore.TexturePosition.width * aspectX, TitleMore.TexturePosition.height * aspectY);
        TitleMuck.ScreenPosition = new Rect(centerX + 5f * aspectX, 15f * aspectY, TitleMuck.TexturePosition.width * aspectX, TitleMuck.TexturePosition.height * aspectY);

        Loading.ScreenPosition = new Rect(centerX - Loading.TexturePosition.width * 0.5f * aspectX, centerY - Loading.TexturePosition.height * 0.5f * aspectY, Loading.TexturePosition.width * aspectX, Loading.TexturePosition.height * aspectY);

    }

    public static void UpdateIcons()
    {
        float screenWidth = Screen.width;
        float pageWidth = screenWidth * dMod;

        float screenHeight = Screen.height;
        float centerX = screenWidth * 0.5f;
        float centerY = screenHeight * 0.5f;

        float aspectX = GUIAtlas.AspectMod.x;
        float aspectY = GUIAtlas.AspectMod.y;

        // These clamps keep TouchX between -(TotalPages-1)*pageWidth and 0, and they run before
        // the page count check.
        if (TouchX > 0f)
        {
            TouchX = 0f;
        }
        if (TouchX < (MoreMuckMenu.TotalPages - 1) * pageWidth * -1)
        {
            TouchX = (MoreMuckMenu.TotalPages - 1) * pageWidth * -1;
        }
        if (TotalPages > 0)
        {
            for (int i = 0; i < TotalPages; i++)
            {

                // Each icon is centred at centerX + TouchX + pageWidth*i. The -45 shifts it 22.5
                // scaled units below the vertical centre.
                Icons[i].ScreenPosition = new Rect(TouchX + pageWidth * i + centerX - Icons[i].TexturePosition.width * aspectX * 0.5f, centerY - ((Icons[i].TexturePosition.height - 45f) * aspectY * 0.5f), Icons[i].TexturePosition.width * aspectX, Icons[i].TexturePosition.height * aspectY);
                // Dots are 40 units apart, centred on the screen; 12 is half the 24-unit dot size.
                // With 3 pages, dot 0 sits at centreX - 40 * aspectX - 12 * aspectX.
                InactivePages[i].ScreenPosition = new Rect(centerX + ((i + 1f - (TotalPages * 0.5f) - 0.5f) * 40f * aspectX) - 12f * aspectX, centerY + (220f * GUIAtlas.AspectY), 24f * aspectX, 24f * aspectY);

                // Icons fade and shrink with distance from the centre. With TouchX 0, page 0 gets
                // 1, while page 1 gets 1 - 0.62*1.5 = 0.07, which is raised to the 0.2 floor.
                float alph = 1f - Mathf.Abs(((pageWidth * i) + TouchX) / Screen.width) * 1.5f;
                if (alph < 0.2f)
                {
                    alph = 0.2f;
                }
                Icons[i].Alpha = alph;
                Icons[i].Scale = alph;

            }
            // Works out to the same x as InactivePages[activePage], so the light dot covers the
            // dark dot of the current page.
            ImgActivePage.ScreenPosition = new Rect(centerX - ((TotalPages * 0.5f) - activePage - 0.5f) * 40f * aspectX - 12f * aspectX, centerY + (220f * GUIAtlas.AspectY), 24f * aspectX, 24f * aspectY);
        }

    }

    /// <summary>
    /// Reports the seconds since Setup last ran.
    /// </summary>
    public static void Close()
    {
        CritterEscape.TrackEvent("Time Logged In More Muck Menu", Time.time - TimeStarted, true);
    }

    public static void ResetPositions()
    {
        activePage = 0;
        TouchX = 0;
    }

    /// <summary>
    /// A zero startTime makes HandleIntroAnimations record the real start time on its first call.
    /// </summary>
    void Start()
    {
        startTime = 0f;
        StartCoroutine(CoroutineUpdate());
    }

    IEnumerator CoroutineUpdate()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            DoUpdate();
            HandleIntroAnimations();

        }
    }

    void DoUpdate()
    {

        // Escape returns to the start menu and the Menu key only skips the rest of this frame;
        // neither reaches the input and scroll handling below.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CritterEscape.DisplayMenu("StartMenu");
            return;
        }
        else if (Input.GetKeyDown(KeyCode.Menu))
        {
            return;
        }

        float screenWidth = Screen.width;
        float pageWidth = screenWidth * dMod;

        float dragX = 0f;

        if (dragX != 0f)
        {
            TouchX -= dragX;
            if (TouchX > pageWidth * 0.48f)
            {
                TouchX = pageWidth * 0.48f;
            }
            if (TouchX < ((TotalPages - 0.52f) * pageWidth) * -1)
            {
                TouchX = ((TotalPages - 0.52f) * pageWidth) * -1;
            }
            if (dragX > 0)
            {
                TouchXAccel = 1f;
            }
            else if (dragX < 0)
            {
                TouchXAccel = -1f;
            }
            Holding = true;
        }
        else
        {
            Holding = false;
            // DoClick may set Holding back to true when the button is still down.
            // mouseDownLastFrame is updated only after DoClick, so DoClick compares this frame
            // with the previous one.
            mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
            DoClick();
            mouseDownLastFrame = mouseDownThisFrame;
        }

        // distance is how far TouchX lies from its nearest page boundary. With pageWidth 620 and
        // TouchX -700, 700 % 620 = 80, so distance is 80 and activePage is round(1.13) = 1. At
        // -1000 the remainder 380 exceeds 310, giving distance 240 and activePage 2.
        float distance = Mathf.Abs(TouchX) % pageWidth;
        if (distance > (pageWidth * 0.5f))
        {
            distance = pageWidth - distance;
        }

        activePage = Mathf.Round(Mathf.Abs(TouchX) / pageWidth);

        if (!Holding)
        {
            // distance is never negative, so the offset keeps moving in the last drag's direction
            // at a speed set by the gap. With distance 80 and a 0.016-second frame, it moves 12.8
            // pixels. Once within 1 pixel, it snaps onto the page.
            TouchX -= distance * TouchXAccel * Time.deltaTime * 10;
            if (TouchX < ((TotalPages - 1) * pageWidth) * -1)
            {
                TouchX = ((TotalPages - 1) * pageWidth) * -1;
            }
            if (distance < 1f)
            {
                TouchX = Mathf.Round(TouchX / pageWidth) * pageWidth;
            }
        }
        // Icons are moved again only while dragging or while easing is still changing the offset.
        if (Holding || (distance != lastDistance))
        {
            UpdateIcons();
        }
        lastDistance = distance;
    }

    public void DoClick()
    {
        float mouseX = Input.mousePosition.x;
        // Flips y to a top-left origin so the mouse can be tested against sprite ScreenPosition
        // rects.
        float mouseY = Screen.height - Input.mousePosition.y;
        float pageWidth = Screen.width * dMod;

        if ((!mouseDownLastFrame) && (mouseDownThisFrame))
        {//first frame of click
            mouseHold = new Vector2(mouseX, mouseY);
            mouseDown = new Vector2(mouseX, mouseY);
        }
        if ((mouseDownLastFrame) && (!mouseDownThisFrame))
        {//first frame that click is done

            mouseUp = new Vector2(mouseX, mouseY);
            if (!Tapped)
            {
                // An ad opens only when several conditions all hold: the press was not a drag, it
                // lasted under a second, both downloads have finished, and both press and release
                // fell inside the current page's icon.
                if (HoldCounter < 1f)
                {
                    if (CritterEscape.AdDownloadCompleted && CritterEscape.AdImageDownloadCompleted)
                    {
                        int icon = (int)Mathf.Round(activePage);
                        {
                            if (Icons != null && Icons.ContainsKey(icon) && Icons[icon] != null)
                            {
                                if (Icons[icon].ScreenPosition.Contains(mouseDown))
                                {
                                    if (Icons[icon].ScreenPosition.Contains(mouseUp))
                                    {
                                        // Relies on AdURLs holding at least TotalPages entries,
                                        // indexed the same way as the icons.
                                        Application.OpenURL(AdURLs[icon]);
                                    }
                                }
                            }
                        }
                    }
                }

                // back button
                if (MoreMuckMenu.ButtonBack.ScreenPosition.Contains(mouseDown))
                {
                    if (MoreMuckMenu.ButtonBack.ScreenPosition.Contains(mouseUp))
                    {
                        // The back button needs both press and release inside it; BackHit is
                        // started by name, so renaming it breaks this call silently.
                        StartCoroutine("BackHit");
                    }
                }
            }
            // Cleared on every release, so a drag suppresses only the tap that ends it.
            Tapped = false;

        }

        if ((mouseDownLastFrame) && (mouseDownThisFrame))
        {//click is being held
            // Movement since the previous frame, because mouseHold is refreshed at the end of
            // every call. A leftward move gives a positive value and scrolls toward higher pages.
            float dragX = mouseHold.x - mouseX;
            if (dragX > 0)
            {
                TouchXAccel = 1f;
            }
            else if (dragX < 0)
            {
                TouchXAccel = -1f;
            }
            TouchX -= dragX;
            if (TouchX > 0f)
            {
                TouchX = 0f;
            }
            if (TouchX < (TotalPages - 1) * pageWidth * -1)
            {
                TouchX = (TotalPages - 1) * pageWidth * -1;
            }
            Holding = true;
            HoldCounter += Time.deltaTime;

            // A move of more than 3 pixels either way in one frame marks the gesture as a drag,
            // which suppresses the tap on release.
            if (Mathf.Abs(dragX) > 3f)
            {
                Tapped = true;
            }
        }
        else
        {
            HoldCounter = 0f;
            Holding = false;
        }
        mouseHold = new Vector2(mouseX, mouseY);
    }

    /// <summary>
    /// Resolves both paths first, so segments such as ".." are applied: folder "/data" with path
    /// "/data/../x.png" becomes "/x.png" and fails. Ordinal comparison is case-sensitive, and the
    /// folder itself does not count as being under itself. An empty folder is treated as "/", and
    /// any exception returns false.
    /// </summary>
    private static bool IsUnderFolder(string folder, string path)
    {
        try
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "/" : folder);
            root = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length;
        }
        catch (Exception)
        {
            return false;
        }
    }

    IEnumerator BackHit()
    {
        // The 0.4-second wait lets the button's scale animation and click sound play before the
        // menu changes.
        SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f, 0f, 0f), new Vector3(1f, 0f, 0f), 2f);
        CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
        yield return new WaitForSeconds(0.4f);
        CritterEscape.DisplayMenu("StartMenu");
    }

    public void HandleIntroAnimations()
    {
        if (startTime == 0f)
        {
            startTime = Time.realtimeSinceStartup;
        }

        float delta = Time.realtimeSinceStartup - startTime;

        // The ad coroutine starts once, 0.1 seconds after the first frame.
        if (delta > 0.1f && !adListRequested)
        {
            adListRequested = true;
            StartCoroutine(GetAdList());
        }

    }

    /// <summary>
    /// Waits for the ad list, fills Images with one texture per ImageURLs entry in order, then
    /// builds one icon and one dot per image. Each icon first shows the loading graphic and then
    /// gets its own material with that image.
    /// </summary>
    IEnumerator GetAdList()
    {
        while (!CritterEscape.AdDownloadCompleted)
        {
            yield return null;
        }

        Images = new List<Texture2D>();

        for (int i = 0; i < ImageURLs.Count; i++)
        {

            string localPath = Application.persistentDataPath + "/" + ImageNames[i];
            // ImageNames comes with the ad list, so a name is read from or written to disk only if
            // its resolved path stays inside persistentDataPath.
            bool cacheable = IsUnderFolder(Application.persistentDataPath, localPath);
            if (cacheable && File.Exists(localPath))
            {
                WWW img = new WWW("file:///" + localPath);
                yield return img;
                Images.Add(img.texture);
                img.Dispose();
            }
            else
            {
                WWW img = new WWW(ImageURLs[i]);
                yield return img;
                // The image is saved as PNG only when it downloaded without error and its name
                // passed the folder check. Save failures are logged and the texture is still
                // added, which keeps Images in step with ImageURLs.
                if (cacheable && img.error == null)
                {
                    try
                    {
                        File.WriteAllBytes(localPath, img.texture.EncodeToPNG());
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Ad Local Save Error: " + e.ToString());
                    }
                }
                else if (!cacheable)
                {
                    Debug.Log("Ad Local Save Error: invalid image name " + ImageNames[i]);
                }
                Images.Add(img.texture);
                img.Dispose();
            }
        }

        CritterEscape.AdImageDownloadCompleted = true;

        Debug.Log("Ads downloaded.");

        // Taken from ImageURLs, which matches Images because one texture was added per URL.
        TotalPages = ImageURLs.Count;
        Icons = new Dictionary<int, Sprite>();
        InactivePages = new Dictionary<int, Sprite>();
        for (int i = 0; i < TotalPages; i++)
        {
            Sprite Icon = new Sprite(mTitleAtlas);
            SpriteCollection.PushBack(HUDLayer, Icon);
            Icon.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading);
            Icons.Add(i, Icon);

            Sprite InactivePage = new Sprite(mTitleAtlas);
            SpriteCollection.PushBack(HUDLayer, InactivePage);
            InactivePage.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack);
            InactivePages.Add(i, InactivePage);
        }
        ImgActivePage = new Sprite(mTitleAtlas);
        SpriteCollection.PushBack(HUDLayer, ImgActivePage);
        ImgActivePage.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight);

        activePage = 0;

        UpdateIcons();

        while (!CritterEscape.AdImageDownloadCompleted) { yield return null; }

        for (int i = 0; i < TotalPages; i++)
        {
            // TexturePosition covers the whole image in pixels, so each icon shows its full
            // texture.
            Material mat = new Material(Shader.Find("Selrolin/HUDShader"));
            mat.mainTexture = Images[i];
            Icons[i].RenderMaterial = mat;
            Icons[i].TexturePosition = new Rect(0f, 0f, Images[i].width, Images[i].height);

            UpdateIcons();
        }

        // Hides the centred loading text once every icon has its image.
        Loading.Alpha = 0f;
    }
}

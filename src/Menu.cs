/*
 * Runs the main menu scene. Awake shows the star total, picks the theme, restores music from
 * PlayerPrefs key "musicvolume" or from an Android query, and reopens the page held in static
 * currentPage. Start restores the control scheme from "GameCtrl" and may open the sign page once
 * per process. OpenPage toggles menuPanels by index, and MenuPageType values serve as those
 * indices. Update handles Escape by saving level data and asking the Android activity to exit or
 * show a dialog, then blocks repeats for two seconds through isQuitShow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Menu : MonoBehaviour {

/// <summary>
/// Numbered distribution targets. gameBuildTarget selects which Android activity methods Awake and
/// Update call.
/// </summary>
public enum BuildTarget{
	ChinaMobileJiDi = 1,
	ChinaMobileMM = 2,
	DianXin = 3,
	LianTong = 4,
	BaiDu = 5
}

/// <summary>
/// Static, so it applies to every Menu. Awake's startup music query and Update's exit call branch
/// on it.
/// </summary>
public static BuildTarget gameBuildTarget = BuildTarget.LianTong;

/// <summary>
/// The first Menu to wake claims it, and later instances leave it unchanged.
/// </summary>
public static Menu instance;

public AudioListener listener;

/// <summary>
/// Order matters because OpenPage uses each numeric value as a menuPanels index. None (0) maps to
/// index 0, which OpenPage never touches, and startLoading maps to 8.
/// </summary>
public enum MenuPageType{
	None,
    Menu,
	About,
	Option,
	SelectChapter,
	Store,
	SelectLevel,
	activation,
	startLoading
}

/// <summary>
/// Static, so it outlives a scene reload. Awake reopens this page, so setting it before the menu
/// scene loads chooses the starting page.
/// </summary>
public static MenuPageType currentPage = MenuPageType.Menu;
/// <summary>
/// Set right after Escape triggers exit handling. It is cleared two seconds later by SetQuitShow,
/// or by OnApplicationFocus.
/// </summary>
public static bool isQuitShow = false;
/// <summary>
/// Indexed by MenuPageType value. Element 0 is never shown or hidden by OpenPage.
/// </summary>
public dfPanel[] menuPanels;

public dfButton joystickBt;
public dfButton pathfindBt;

public dfLabel musicOpenLabel;
public dfLabel musicCloseLabel;
public dfLabel audioOpenLabel;
public dfLabel audioCloseLabel;


public dfTextbox activeTextBox;
public dfTextbox signPhoneBox;

public dfTweenGroup  geroGroup;

/// <summary>
/// Static and cleared only on the value-1 target branch of Awake, so the Android music query runs
/// at most once per process.
/// </summary>
public static bool isFirstPlay = true;

public dfLabel currentAllStarsLabel;

public dfButton BtnLeft;
public dfButton BtnRight;



/// <summary>
/// Static guard so the sign page opens at most once per process, even across scene reloads.
/// </summary>
public static bool isOpenedSignMenu = false;

public bool isSigning = false;
    public dfButton Btn_Sign;

    public xmChapterItem[] chapterItems;
    public static int Type;
    public dfTabstrip tabStrip;
    private bool isOpen;
    private bool isOptionGroupOpen;
    private bool isButtomOpen;
    /// <summary>
    /// Records the chosen menu action, e.g. "play" from Btn_Play.
    /// </summary>
    private string select = string.Empty;


void Awake()
{
    if (instance == null)
    {
        instance = this;
    }
    // The level selection starts at index 0, where SelectLevelPageIndexLeft also hides this arrow.
    BtnLeft.IsVisible = false;
   

    AudioListener.volume = 1f;
    xmGameData.ResetLevelData();
    int stars = xmGameData.GetAllLevelStars();
    int allNum = xmGameData.GetAllStarsNum();
    // Shows earned over total, e.g. 12 and 45 give "12/45".
    currentAllStarsLabel.Text = stars + "/" + allNum;
    // Chapter and level selection share one theme, and every other page uses the start menu theme.
    if (currentPage == MenuPageType.SelectChapter || currentPage == MenuPageType.SelectLevel)
    {
        CritterEscape.SetTheme(CritterEscape.sSelectMenu);
    }
    else
    {
        CritterEscape.SetTheme(CritterEscape.sStartMenu);
    }
    // Music starts disabled. The branches below re-enable it only when the queried or saved
    // setting allows.
    CritterEscape.DisableMusic();

     // On the first Awake of a process for the target valued 1, the setting comes from the
     // activity's CheckMusic instead of PlayerPrefs, and is then saved.
     if (isFirstPlay && gameBuildTarget == BuildTarget.ChinaMobileJiDi)
    {
        isFirstPlay = false;
        string musicState = "false";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            musicState = jo.Call<string>("CheckMusic");
           
        }
        // A reply other than "true" or "false" changes nothing, so music stays disabled and the
        // labels keep their scene values.
        if (musicState == "true")
        {
            // Convention used throughout: the active choice's label gets opacity 1 and the other
            // gets 0.5.
            musicOpenLabel.Opacity = 1f;
            musicCloseLabel.Opacity = 0.5f;
            PlayerPrefs.SetInt("musicvolume", 1);
            CritterEscape.IsMuted = false;
            CritterEscape.EnableMusic();
        }
        else if (musicState == "false")
        {
            musicOpenLabel.Opacity = 0.5f;
            musicCloseLabel.Opacity = 1f;
            PlayerPrefs.SetInt("musicvolume", 0);
            CritterEscape.IsMuted = true;
            CritterEscape.DisableMusic();
        }
        

    }
    else if (PlayerPrefs.HasKey("musicvolume"))
    {
        // 1 means music on, and any other stored value is treated as muted.
        if (PlayerPrefs.GetInt("musicvolume") == 1)
        {
            CritterEscape.EnableMusic();
            musicOpenLabel.Opacity = 1f;
            musicCloseLabel.Opacity = 0.5f;
            CritterEscape.IsMuted = false;
        }
        else
        {
            CritterEscape.DisableMusic();
            musicOpenLabel.Opacity = 0.5f;
            musicCloseLabel.Opacity = 1f;
            CritterEscape.IsMuted = true;
        }

    }
    else
    {
        // No saved setting yet, so music defaults to on and that choice is stored.
        CritterEscape.EnableMusic();
        musicOpenLabel.Opacity = 1f;
        musicCloseLabel.Opacity = 0.5f;
        CritterEscape.IsMuted = false;
        PlayerPrefs.SetInt("musicvolume", 1);
    }
   
    // Reopens the page remembered from before the scene loaded, which defaults to the main menu.
    OpenPage((int)currentPage);

    //第一次游戏启动，需要计时做统计
    if (!PlayerPrefs.HasKey("GameFirstPlay"))
    {
        // Only the key's presence is checked, so the stored number just marks that the
        // first-launch event was sent.
        PlayerPrefs.SetInt("GameFirstPlay", 5);
        xmAnalysis.tw_FirstOpen();
    }
}




/// <summary>
/// Ends the signing state and makes the sign button opaque white. It goes through the static
/// instance, so it acts on the first Menu rather than necessarily this one.
/// </summary>
public void SignUpSuccess()
{
    isSigning = false;
    instance.Btn_Sign.NormalBackgroundColor = new Color(1,1,1,1);
}

    /// <summary>
    /// Makes only menuPanels[id] visible and hides every other panel from index 1 upward. Because
    /// index 0 is skipped, id 0 hides them all. An id past the end, such as 10 with nine panels,
    /// also hides them all.
    /// </summary>
    public void OpenPage(int id)
{
    for (int i = 1; i < menuPanels.Length; i++)
    {
        if (id == i)
        {
            menuPanels[i].IsVisible = true;
        }
        else
        {
            menuPanels[i].IsVisible = false;
        }
    }
}

/// <summary>
/// Steps the cover flow selection left within 0..2. Going from 1 to 0 shows the right arrow and
/// hides the left one. At 0 nothing happens.
/// </summary>
public void SelectLevelPageIndexLeft()
{
    if (xmLevelSelectPanel.instance.coverFlow.selectedIndex > 0)
    {    
        xmLevelSelectPanel.instance.coverFlow.selectedIndex--;
        BtnRight.IsVisible = true;
        if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 0)
        {
            BtnLeft.IsVisible = false;
        }
    } 
}
/// <summary>
/// Mirrors the left step with 2 as the upper bound, e.g. going from 1 to 2 shows the left arrow and
/// hides the right one.
/// </summary>
public void SelectLevelPageIndexRight()
{
    if (xmLevelSelectPanel.instance.coverFlow.selectedIndex < 2)
    {
        xmLevelSelectPanel.instance.coverFlow.selectedIndex++;
        BtnLeft.IsVisible = true;
        if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 2)
        {
            BtnRight.IsVisible = false;
        }
    }
}

public void ShowMessage()
{
    OpenPage((int)MenuPageType.activation);
}
public void HideMessage()
{
    OpenPage((int)MenuPageType.Menu);
}
/// <summary>
/// With no network, reports error code "05" and switches to the startLoading page. Otherwise it
/// starts the store SDK coroutine UseActiveCode with the typed code, so the result arrives
/// asynchronously.
/// </summary>
public void GetGift()
{
    if (Application.internetReachability == NetworkReachability.NotReachable)
    {
        xmMessageMenu.instance.SignUpError("05");
        instance.OpenPage((int)MenuPageType.startLoading);
    }
    else
    {
        xmStoreSDK.instance.StartCoroutine("UseActiveCode", activeTextBox.Text);
    }
}

    /// <summary>
    /// Same offline check as GetGift, then starts the ActiveSignUp coroutine with the phone box
    /// text.
    /// </summary>
    public void  ActivitySignUp()
{
    if (Application.internetReachability == NetworkReachability.NotReachable)
    {
        xmMessageMenu.instance.SignUpError("05");
        instance.OpenPage((int)MenuPageType.startLoading);
        return;
    }
    xmStoreSDK.instance.StartCoroutine("ActiveSignUp", signPhoneBox.Text);
}

void OnDisabled()
{
    instance = null;
}
/// <summary>
/// Restores the control scheme from "GameCtrl": 1 means path drawing and 2 means fixed joystick.
/// The chosen button gets alpha 1 and the other gets alpha 0.
/// </summary>
void Start()
{
    // Puts the menu back at normal speed whatever time scale the previous scene left.
    Time.timeScale = 1f;
    // A stored value other than 1 or 2 leaves the scheme and both buttons unchanged.
    if (PlayerPrefs.HasKey("GameCtrl"))
    {
        if (PlayerPrefs.GetInt("GameCtrl") == 1)
        {
            joystickBt.NormalBackgroundColor = new Color(1, 1, 1, 0);
            pathfindBt.NormalBackgroundColor = new Color(1, 1, 1, 1);
            CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
        }
        else if (PlayerPrefs.GetInt("GameCtrl") == 2)
        {
            joystickBt.NormalBackgroundColor = new Color(1, 1, 1, 1);
            pathfindBt.NormalBackgroundColor = new Color(1, 1, 1, 0);
            CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
        }
    }
    else
    {
        // First run, so path drawing is stored as the default.
        PlayerPrefs.SetInt("GameCtrl", 1);
        joystickBt.NormalBackgroundColor = new Color(1, 1, 1, 0);
        pathfindBt.NormalBackgroundColor = new Color(1, 1, 1, 1);
        CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
    }


    // Opens panel 10 once per process until the "Signed" key exists.
    if (!isOpenedSignMenu && !PlayerPrefs.HasKey("Signed"))
    {
        isOpenedSignMenu = true;
        OpenPage(10);
    }
    
}

/// <summary>
/// Stores 2, the value Start maps back to the fixed joystick.
/// </summary>
public void ClickJoystick()
{
    joystickBt.NormalBackgroundColor = new Color(1, 1, 1, 1);
    pathfindBt.NormalBackgroundColor = new Color(1, 1, 1, 0);
    CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
    PlayerPrefs.SetInt("GameCtrl", 2);
    
}

/// <summary>
/// Stores 1, the value Start maps back to path drawing.
/// </summary>
public void ClickPathFinding()
{
    joystickBt.NormalBackgroundColor = new Color(1, 1, 1, 0);
    pathfindBt.NormalBackgroundColor = new Color(1, 1, 1, 1);
    CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
    PlayerPrefs.SetInt("GameCtrl", 1);
}
    void Quit()
    {
        
        Application.Quit();
        
    }

    void Back()
    {
        
    }

    #region Buttons 
    /// <summary>
    /// Only records the choice and fades the screen to black.
    /// </summary>
    public void Btn_Play()
    {
        select = "play";
        PrefabSingleton<FadeManager>.Instance.FadeOut();

    }

    public void Btn_Store()
    {
    }

    /// <summary>
    /// Toggles based on the saved value. A stored 0, or a missing key, which reads as 0, turns
    /// music on and stores 1; anything else mutes and stores 0.
    /// </summary>
    public void MusicBt()
    {
        if (PlayerPrefs.GetInt("musicvolume") == 0)
        {
            musicOpenLabel.Opacity = 1f;
            musicCloseLabel.Opacity = 0.5f;
            PlayerPrefs.SetInt("musicvolume", 1);
            CritterEscape.EnableMusic();
            CritterEscape.IsMuted = false;
        }
        else
        {
            CritterEscape.IsMuted = true;
            musicOpenLabel.Opacity = 0.5f;
            musicCloseLabel.Opacity = 1f;
            PlayerPrefs.SetInt("musicvolume", 0);
           CritterEscape.DisableMusic();
        }
    }
   

    /// <summary>
    /// Waits delay seconds of scaled time, then loads the named scene.
    /// </summary>
    IEnumerator LoadLevel(float delay, string name)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel(name);
    }

    void Ctrl1(){}
    void Ctrl2(){}

    public void Btn_Options()
    {
    }

    /// <summary>
    /// Alternates tweens: tween 1 plays when opening and tween 0 when closing. The flag starts
    /// false, so the first press plays tween 1.
    /// </summary>
    public void Btn_OptionsStart()
    {
        if (isOptionGroupOpen)
        {
            isOptionGroupOpen = false;
            geroGroup.Tweens[0].Play();
        }
        else if (!isOptionGroupOpen)
        {
            isOptionGroupOpen = true;
            geroGroup.Tweens[1].Play();
        }
    }

    public void Btn_ButtomPanel()
    {
    }

    /// <summary>
    /// The page StoreBack returns to.
    /// </summary>
    public MenuPageType storeFromType;

    /// <summary>
    /// Opens the store on tab 0 and remembers the page to go back to.
    /// </summary>
    public void ToStore(MenuPageType fromType)
    {
        storeFromType = fromType;
        tabStrip.SelectedIndex = 0;
        OpenPage((int)MenuPageType.Store);
    }



    /// <summary>
    /// Values equal the tab indices in tabStrip.
    /// </summary>
    public enum StorePageType
    {
        items = 0,
        characters = 1,
        crystals= 2,
        coins = 3
    }
    public StorePageType storePageType;

    /// <summary>
    /// Like the one-argument overload, but selects the tab given by storeType, e.g. coins opens tab
    /// 3.
    /// </summary>
    public void ToStore(MenuPageType fromType,StorePageType storeType)
    {
        storeFromType = fromType;
        storePageType = storeType;
        tabStrip.SelectedIndex = (int)storePageType;
        OpenPage((int)MenuPageType.Store);
    }

    public void StoreBack()
    {
        OpenPage((int)storeFromType);
    }

    void HighScore()
    {
        select = "highScore";
    }

    public void Btn_Help()
    {
    }

    void SetHigh(string aa)
    {
    }

    void JiShiHigh()
    {
    }

    void TiaoZhanHigh()
    {
        SetHigh("tiaozhan");
    }

    public void Btn_StartLevel()
    {
       
        Debug.Log("Loading");
    }
    public void ToChapter(int id)
    {
        xmLevelSelectPanel.instance.SetLevelData();
    }

    /// <summary>
    /// Calls ToChapter1 after 0.2 seconds. ToChapter1 does nothing if no level select panel exists
    /// yet.
    /// </summary>
    public void ToChapter0()
    {
        Invoke("ToChapter1", 0.2f);
    }

    public void ToChapter1()
    {
        if(xmLevelSelectPanel.instance !=null)
            xmLevelSelectPanel.instance.SetLevelData();
    }
    #endregion

    /// <summary>
    /// Invoked two seconds after Escape handling so the next press is accepted.
    /// </summary>
    void SetQuitShow()
    {
        isQuitShow = false;
    }

/// <summary>
/// Escape is handled only while isQuitShow is false. A press saves level data, makes the Android
/// activity call, and blocks further presses for two seconds.
/// </summary>
void Update()
{
    if (!isQuitShow&&Input.GetKeyDown(KeyCode.Escape))
    {
        xmGameData.SaveLevelData();
        isQuitShow = true;
        // The target valued 1 calls Quit directly, the target valued 5 calls its own exit dialog,
        // and every other target calls exitDialog.
        if (gameBuildTarget ==BuildTarget.ChinaMobileJiDi)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("Quit");
            }
        }
        else if(gameBuildTarget != BuildTarget.BaiDu)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("exitDialog");
            }
        }
        else if(gameBuildTarget == BuildTarget.BaiDu)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("BaiDuExitDialog");
            }
        }
        // Cancelling first restarts the two-second window instead of scheduling several resets.
        if (IsInvoking("SetQuitShow"))
        {
            CancelInvoke("SetQuitShow");
        }
        Invoke("SetQuitShow", 2f);
    }
    // Forces normal time every frame, so any timeScale change in this scene lasts at most one
    // frame.
    if (Time.timeScale != 1)
    {
        Time.timeScale = 1;
    }
}


    /// <summary>
    /// Clears the Escape guard so the next Escape press runs the exit handling again.
    /// </summary>
    void OnApplicationFocus()
    {
        isQuitShow = false;
    }
 
}

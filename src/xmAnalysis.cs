/*
 * Static helpers that report game events to the Android activity. Each one fetches currentActivity
 * from com.unity3d.player.UnityPlayer and calls a Java method on it by name, passing values taken
 * from the device or from xmGameData and xmGameUI. They depend on that activity defining methods
 * with these names and argument types.
 */
using UnityEngine;

public class xmAnalysis : MonoBehaviour {
	
	public static void tw_FirstOpen()
    {
        // The device identifier is the single argument passed to FirstInit.
        string deviceId = SystemInfo.deviceUniqueIdentifier;
        using (var androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //得到当前的activity
            AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            //调用方法
            activity.Call("FirstInit", deviceId);
        }
    }
    /// <summary>
    /// 完成关卡
    /// </summary>
    public static void tw_CompleteGame()
    {
        // The chapter is sent as a string and the level as an int; AndroidJavaObject.Call looks up
        // the Java method signature from these argument types, so changing a type changes which
        // method it seeks.
        string chapterID = xmGameData.selectChapterNum.ToString();
        int levelId = xmGameData.selectLevelNum;
        int level = 0;
        // The third argument is 1 when xmGameUI.instance.usedProps is true and 2 otherwise.
        if(xmGameUI.instance.usedProps)
        {
            level = 1;
        }
        else
        {
            level = 2;
        }
        // The using block disposes the Java class reference once the call returns.
        using (var androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //得到当前的activity
            AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            //调用方法
            activity.Call("CompleteGame", chapterID, levelId, level);
        }
    }
    /// <summary>
    /// 获得道具
    /// </summary>
    public static void tw_OnEventGetProps(int itemId, int itemNum)
    {
        // Only itemId and itemNum vary here; the other three arguments are fixed literals.
        using (var androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //得到当前的activity
            AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            //调用方法
            activity.Call("OnEventGetProps", "99", 99, itemId, itemNum, 1);
        }
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    public static void tw_OnEventUseProps(int itemId, int itemNum)
    {
        // Unlike the get-props event, this one also carries the current chapter and level from
        // xmGameData.
        string chapterID = xmGameData.selectChapterNum.ToString();
        int levelId = xmGameData.selectLevelNum;
        using (var androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //得到当前的activity
            AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
            //调用方法
            activity.Call("OnEventUseProps", chapterID, levelId, itemId, itemNum);
        }
    }

}

/*
 * Pause-menu switch between the joystick and path-drawing control schemes. Awake restores the
 * scheme saved in PlayerPrefs under GameCtrl and highlights its button. Each click handler sets
 * the global CritterEscape.ControlScheme, refreshes the help menu and saves the choice. It also
 * adds or removes the LineDrawer on the Main object and points the camera back at the player.
 */
using UnityEngine;

public class xmPauseCtrl : MonoBehaviour {
    public dfButton joystickBt;
    public dfButton pathfindBt;

    #region public variable
    /// <summary>
    /// Only the first instance to wake is stored. Later instances leave it unchanged.
    /// </summary>
    public static xmPauseCtrl instance;
    #endregion
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // A value of 1 selects path drawing and 2 selects the joystick. Any other value, including
        // 0 when the key was never saved, leaves the buttons and the scheme as they are.
        if (PlayerPrefs.GetInt("GameCtrl") == 1)
        {
            // Alpha 0 clears the unselected button's background and alpha 1 shows the selected
            // one. The two click handlers set the same pair.
            joystickBt.NormalBackgroundColor = new Color(1,1,1,0);
            pathfindBt.NormalBackgroundColor = new Color(1,1,1,1);
            CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
        }
        else if (PlayerPrefs.GetInt("GameCtrl") == 2)
        {
            
            joystickBt.NormalBackgroundColor = new Color(1,1,1,1);
            pathfindBt.NormalBackgroundColor = new Color(1,1,1,0);
            CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
        }
    }
    public void ClickJoystick()
    {
        joystickBt.NormalBackgroundColor = new Color(1,1,1,1);
        pathfindBt.NormalBackgroundColor = new Color(1,1,1,0);
        CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
        xmHelpMenu.instance.Init();
        PlayerPrefs.SetInt("GameCtrl",2);
        // Removing the drawer, clearing the global reference and destroying the spawned target
        // removes what path drawing left in the scene.
        Destroy(GameObject.Find("Main").GetComponent<LineDrawer>());
        CritterEscape.ActiveLineDrawer = null;
        Destroy(GameObject.Find("TargetPrefab(Clone)"));
        CritterEscape.CameraController.SetTarget(CritterEscape.Player.transform);
        Time.timeScale = 1;
        // Time.timeScale ends at 0, so the game stays paused after the switch.
        Time.timeScale = 0;
    }
    public void ClickPathFinding()
    {
        joystickBt.NormalBackgroundColor = new Color(1,1,1,0);
        pathfindBt.NormalBackgroundColor = new Color(1,1,1,1);
        CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
        xmHelpMenu.instance.Init();
        // A LineDrawer is added only when Main has none, so clicking twice keeps one.
        if (GameObject.Find("Main").GetComponent<LineDrawer>() == null)
        {
            // The new drawer is also stored globally so other code can reach the active one.
            CritterEscape.ActiveLineDrawer = GameObject.Find("Main").AddComponent<LineDrawer>();
        }
        PlayerPrefs.SetInt("GameCtrl",1);
        CritterEscape.CameraController.SetTarget(CritterEscape.Player.transform);
        Time.timeScale = 1;
        Time.timeScale = 0;
    }
}

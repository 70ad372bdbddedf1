/*
 * Shows control help that matches the current control scheme. Init, which runs from Start and can
 * be called again, picks the sprite and label text for the fixed joystick or for path drawing; any
 * other scheme leaves both unchanged.
 */
using UnityEngine;

public class xmHelpMenu : MonoBehaviour {
    public dfSprite helpSprite;
    public dfLabel helpLabel;
    public static xmHelpMenu instance;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start () {
        Init();
    
    }
    public void Init()
    {
        if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed)
        {
            helpSprite.SpriteName = "Crazy McKee (9)";
            helpLabel.Text = "转动手指控制方向";
        }
        else if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
        {
            helpSprite.SpriteName = "Crazy McKee (10)";
            helpLabel.Text = "手指画线移动角色";
        }

    }

}

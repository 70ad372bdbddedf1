/*
 * Shows a dialog panel and wires two caller callbacks to its left and right click components.
 * Close hides the panel, unsubscribes the stored callbacks and switches the game UI to the HUD
 * page. Because Awake calls Close, that HUD switch also happens at startup. OnDestroy removes the
 * callbacks again, so destroying the dialog leaves none attached.
 */
using UnityEngine;

public class MessageItemLuckyBox1 : MonoBehaviour
{

    public static MessageItemLuckyBox1 instance;
    public dfPanel panel;
    public dfLabel mTitle;
    public dfLabel mMessage;
    public dfLabel mLeftBtLabel;
    public dfLabel mRightBtLabel;

    public xmMessageBoxClick left;
    public xmMessageBoxClick right;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Close();
    }

    public delegate void ClickFunction();
    public event ClickFunction leftFunction;
    public event ClickFunction rightFunction;

    void OnDestroy()
    {
        left.clickFunction -= leftFunction;
        right.clickFunction -= rightFunction;
    }

    public void Init(ClickFunction leftClickEvent, ClickFunction rightClickEvent)
    {
        panel.IsVisible = true;
        leftFunction = leftClickEvent;
        rightFunction = rightClickEvent;

        left.clickFunction += leftClickEvent;
        right.clickFunction += rightClickEvent;

    }

    public void Close()
    {
        panel.IsVisible = false;
        left.clickFunction -= leftFunction;
        right.clickFunction -= rightFunction;
        xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD);
    }


}

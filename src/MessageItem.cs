/*
 * Runs a reusable two-button message dialog through a static instance. Init fills the title,
 * message and button labels, shows the panel, and subscribes the caller's callbacks to the two
 * button click components. Close hides the panel and unsubscribes the callbacks stored by the last
 * Init. Awake calls Close, so the dialog starts hidden.
 */
using UnityEngine;

public class MessageItem : MonoBehaviour
{

    public static MessageItem instance;
    public dfPanel panel;
    public dfLabel mTitle;
    public dfLabel mMessage;
    public dfLabel mLeftBtLabel;
    public dfLabel mRightBtLabel;

    public xmMessageItemClick left;
    public xmMessageItemClick right;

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

    public void Init(string title, string message, string leftLabel, string rightLabel, ClickFunction leftClickEvent, ClickFunction rightClickEvent)
    {
        // An empty right label hides the right button and centres the left one at x 1.93 instead
        // of 1.62.
        if (rightLabel == string.Empty)
        {
            right.gameObject.GetComponent<dfButton>().IsVisible = false;
            left.gameObject.transform.localPosition = new Vector3(1.93f, -1.09f, 0f);
        }
        else
        {
            right.gameObject.GetComponent<dfButton>().IsVisible = true;
            left.gameObject.transform.localPosition = new Vector3(1.62f, -1.09f, 0f);
        }
        panel.IsVisible = true;
        mTitle.Text = title;
        mMessage.Text = message;
        mRightBtLabel.Text = rightLabel;
        mLeftBtLabel.Text = leftLabel;
        leftFunction = leftClickEvent;
        rightFunction = rightClickEvent;

        // Handlers are added, so a second Init without Close leaves the earlier callbacks
        // attached.
        left.clickFunction += leftClickEvent;
        right.clickFunction += rightClickEvent;

    }

    public void Close()
    {
        panel.IsVisible = false;
        left.clickFunction -= leftFunction;
        right.clickFunction -= rightFunction;
    }


}

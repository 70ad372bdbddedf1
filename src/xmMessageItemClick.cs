/*
 * Passes a control's click on to clickFunction; assign a handler before clicks arrive.
 */
using UnityEngine;

public class xmMessageItemClick : MonoBehaviour {
	
	public event MessageItem.ClickFunction clickFunction;

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) {
		clickFunction();
	}
}

/*
 * Forwards a control's click to clickFunction, which needs a subscriber before any click.
 */
using UnityEngine;

public class xmMessageBoxClick : MonoBehaviour {
	
	public event MessageItemLuckyBox1.ClickFunction clickFunction;

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) {
		clickFunction();
	}
}

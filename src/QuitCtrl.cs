/*
 * While canShow is true, draws a screen-centred window over a full-screen box. One button calls
 * Application.Quit and the other clears canShow. Both set Time.timeScale back to 1 and deactivate
 * box if it is assigned.
 */
using UnityEngine;

public class QuitCtrl : MonoBehaviour {
	
	public bool canShow = false;
	public Font font;
	float windowWidth = 340;
	float windowHeight = 220;
	public GameObject box;
	Rect rect;
	void Update()
	{
		
	}
	void Start () {
	    // The window is centred once in Start, using the screen size at that moment.
	    rect = new Rect(Screen.width/2 - windowWidth/2, Screen.height/2 - windowHeight/2, windowWidth, windowHeight);
	}
	
	void OnGUI () {
		GUI.skin.font = font;
		if(canShow)
		{
			rect = GUI.Window (0, rect, DoMyWindow, "");
			GUI.Box (new Rect(0,0,2000,2000),"");
		}
	}
	void DoMyWindow(int id)
	{
		GUI.Label (new Rect(80,50,200,40),"是否确定退出游戏？");
	    if(GUI.Button(new Rect(50,100,100,40),"确定"))
		{
			Application.Quit();
			Time.timeScale = 1.0f;
			if(box != null)
			{
				box.active = false;
			}
		}
		if(GUI.Button(new Rect(200,100,100,40),"返回"))
		{
			canShow=false;
			Time.timeScale = 1.0f;
			if(box != null)
			{
				box.active = false;
			}
		}
	}
}

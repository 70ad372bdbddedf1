/*
 * Checks once per gapTime (one second) whether to hide the coverflow's left arrow on the first
 * page and the right arrow on the last page. The last page is index 1 for chapters 4 and 5 and
 * index 2 for all others.
 */
using UnityEngine;

public class xmLevelPanelSideButtons : MonoBehaviour {

	private float time;
	private float gapTime = 1f;

	public dfButton left;
	public dfButton right;
	
	void Start(){
		time = Time.time;
	}
	
	void Update(){
		if(Time.time > time + gapTime){
			time = Time.time;
			UpdateData();
		}
	}
	void UpdateData(){
		if(xmLevelSelectPanel.instance.coverFlow.selectedIndex == 0){
			left.IsVisible = false;
		}else{
			if(!left.IsVisible){
				left.IsVisible = true;
			}
		}
		if(xmGameData.selectChapterNum == 4 || xmGameData.selectChapterNum == 5){
			if(xmLevelSelectPanel.instance.coverFlow.selectedIndex== 1){
				right.IsVisible = false;
			}else{
				if(!right.IsVisible){
					right.IsVisible = true;
				}
			}
		}else{
			if(xmLevelSelectPanel.instance.coverFlow.selectedIndex== 2){
				right.IsVisible = false;
			}else{
				if(!right.IsVisible){
					right.IsVisible = true;
				}
			}
		}
	}
}

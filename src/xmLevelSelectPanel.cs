/*
 * Fills the level-select grid for xmGameData.selectChapterNum. SetLevelProperties finds the
 * Btn_LevelItem buttons by name, and CreatStars attaches a star prefab to each; both are sized to
 * the largest chapter. SetLevelData then gives each used button its label, global level id and
 * star count, calls its Init, and hides the remaining buttons up to 36. The panel fades in only
 * when Menu marked SelectLevel as the current page.
 */
using UnityEngine;

public class xmLevelSelectPanel : MonoBehaviour {
	
	public static xmLevelSelectPanel instance;
	public dfLabel mChapterName;
	
	public dfButton[] allLevelButtons;
	public GameObject starsItem;
	
	public xmLevelItem[] levelItems;
	
	public dfLabel chapter5NextNeed;
	
	public dfCoverflow coverFlow;
	
	public dfPanel levelPanel;
	public dfTweenFloat floatTween;

	void Awake(){
		if(instance == null){
			instance = this;
		}
		floatTween = gameObject.GetComponent<dfTweenFloat>();
		// The panel starts transparent so the float tween played in Start can fade it in.
		if(Menu.currentPage == Menu.MenuPageType.SelectLevel){
			levelPanel.Opacity = 0f;
		}
	}
	void Start(){
		if(Menu.currentPage == Menu.MenuPageType.SelectLevel){
			floatTween.Play();
			SetLevelData();
		}
		// Reset every time, so a later load of this scene opens on the menu unless SelectLevel is
		// set again.
		Menu.currentPage = Menu.MenuPageType.Menu;
	}
	
	public void SetLevelItemsUI(int chapterid){
		switch(chapterid){
			case 1:
			
				break;
			case 2:
			
				break;
			case 3:
			
				break;
			case 4:
			
				break;
			case 5:
			
				break;
		}
	}
	
	public void SetLevelData(){
		coverFlow.selectedIndex = 0;
		int levelNum = xmGameData.chapterLevelNums[xmGameData.selectChapterNum];
		mChapterName.Text = xmGameData.chapterNames[xmGameData.selectChapterNum];
		chapter5NextNeed.IsVisible = false;
		for(int i = 1; i <= levelNum; i++){
			xmLevelItem levelBt =  new xmLevelItem();
			if(allLevelButtons[i].gameObject != null && allLevelButtons[i].GetComponent<xmLevelItem>() != null){
				levelBt = allLevelButtons[i].GetComponent<xmLevelItem>();
			}
			levelBt.levelLabelNum = i;
			levelBt.Show();
			if(xmGameData.selectChapterNum <= 3){
				// Maps the label to a global scene id. Chapters 1 to 3 are 36 apart (chapter 2,
				// label 3 gives 39), and chapter 4 starts at 140. Chapter 5 labels 1 to 12 give
				// 109 to 120, and labels from 13 give 164, 165 and so on.
				levelBt.levelId = i + (xmGameData.selectChapterNum - 1) * 36;
			}else if(xmGameData.selectChapterNum == 4){
				levelBt.levelId = 139 + i;
			}else if(xmGameData.selectChapterNum == 5){
				if(i <= 12){
					levelBt.levelId = 108 + i;
				}else if (i > 12){
					levelBt.levelId = 164 + (i - 13);
				}
			}
			
			if(xmGameData.selectChapterNum == 1){
				levelBt.starNum = xmGameData.level1StarNum[i];
			}else if(xmGameData.selectChapterNum == 2){
				levelBt.starNum = xmGameData.level2StarNum[i];
			}else if(xmGameData.selectChapterNum == 3){
				levelBt.starNum = xmGameData.level3StarNum[i];
			}else if(xmGameData.selectChapterNum == 4){
				levelBt.starNum = xmGameData.level4StarNum[i];
			}else if(xmGameData.selectChapterNum == 5){
				levelBt.starNum = xmGameData.level5StarNum[i];
			}
			
			levelBt.Init();
			if(xmGameData.selectChapterNum == 5){
				if(!chapter5NextNeed.IsVisible){
					chapter5NextNeed.IsVisible = true;
				}
				
				bool needNext = false;
				// Finds the highest opened chapter-5 label from 15 down to 1 and shows the stars
				// still needed for the next one. With label 3 open and 80 stars, that is
				// 4*25-80=20; with none open, it is 25 minus the total. The text is recomputed for
				// every button but comes out the same each pass.
				for(int j = 15; j > 0; j--){
					if(xmGameData.chapter5LevelDatas[j] > 0){
						needNext = true;
						chapter5NextNeed.Text = "开启下一关还需要:" + ((j + 1) * 25 - xmGameData.GetAllLevelStars());
						break;
					}
				}
				if(!needNext){
					chapter5NextNeed.Text = "开启下一关还需要:" + (25 - xmGameData.GetAllLevelStars());
				}
			}
		}
		
		// Buttons above the chapter's level count are hidden up to 36, so allLevelButtons must
		// reach index 36.
		if(levelNum < 36){
			for(int i = levelNum + 1; i <= 36; i++){
				var levelBt = allLevelButtons[i].GetComponent<xmLevelItem>();
				levelBt.Hide();	
			}
		}
		
	}
	
	public void SetLevelProperties(){
		// The leading 0 keeps the array aligned with chapter numbers. The maximum sizes the button
		// array, and slot 0 stays empty. Each Btn_LevelItem1..N must exist in the scene. The
		// levelId set here is the plain index, which SetLevelData later overwrites.
		int[] allLevelNum = {0, xmGameData.chapter1LevelNum, xmGameData.chapter2LevelNum, xmGameData.chapter3LevelNum, xmGameData.chapter4LevelNum, xmGameData.chapter5LevelNum};
		int maxNum = Mathf.Max(allLevelNum);
	
		allLevelButtons = new dfButton[maxNum + 1];
		for(int i = 1; i < maxNum + 1; i++){
			allLevelButtons[i] = GameObject.Find("Btn_LevelItem" + i.ToString()).GetComponent<dfButton>();
			var levelItem = allLevelButtons[i].GetComponent<xmLevelItem>();
			levelItem.levelId = i;
			
			if(xmGameData.selectChapterNum == 1){
				levelItem.starNum = xmGameData.level1StarNum[i];
			}else if(xmGameData.selectChapterNum == 2){
				levelItem.starNum = xmGameData.level2StarNum[i];
			}else if(xmGameData.selectChapterNum == 3){
				levelItem.starNum = xmGameData.level3StarNum[i];
			}else if(xmGameData.selectChapterNum == 4){
				levelItem.starNum = xmGameData.level4StarNum[i];
			}else if(xmGameData.selectChapterNum == 5){
				levelItem.starNum = xmGameData.level5StarNum[i];
			}
		}
	
	}
	
	/// <summary>
	/// Needs allLevelButtons filled by SetLevelProperties first. Each item gets a four-slot stars
	/// array with star1 to star3 in slots 1 to 3, matching xmLevelItem's indexing.
	/// </summary>
	public void CreatStars(){
		int[] allLevelNum = {0, xmGameData.chapter1LevelNum, xmGameData.chapter2LevelNum, xmGameData.chapter3LevelNum, xmGameData.chapter4LevelNum, xmGameData.chapter5LevelNum};
		int maxNum = Mathf.Max(allLevelNum);
	
		for(int i = 1; i < maxNum + 1; i++){
			var star = (GameObject)Instantiate(starsItem);
			star.transform.parent = allLevelButtons[i].gameObject.transform;
			star.transform.localPosition = new Vector3(0,-0.03f,0);
			allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars = new dfSprite[4];
			allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[1] = star.GetComponent<xmStarsItem>().star1;
			allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[2] = star.GetComponent<xmStarsItem>().star2;
			allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[3] = star.GetComponent<xmStarsItem>().star3;
		}
	}
	
	/// <summary>
	/// killSprite and KillStars remove children by exact name. DestroyImmediate removes them within
	/// the call, not at frame end. KillStars matches "Stars(Clone)", the name Instantiate gives
	/// copies of an object named Stars.
	/// </summary>
	public void killSprite(){
		Component[] all = GetComponentsInChildren<dfSprite>();
		foreach(Component c in all){
			if(c.gameObject.name == "Sprite"){
				DestroyImmediate(c.gameObject);
			}
		}	
	}
	
	public void KillStars(){
		Component[] all = GetComponentsInChildren<dfPanel>();
		foreach(Component c in all){
			if(c.gameObject.name == "Stars(Clone)"){
				DestroyImmediate(c.gameObject);
			}
		}
	}
}

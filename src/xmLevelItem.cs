/*
 * One level button in the level-select grid. xmLevelSelectPanel sets levelId, levelLabelNum and
 * starNum, then calls Init, which decides the locked state and star display from xmGameData.
 * OnClick loads the level's scene by its global id. Chapter 5 unlocks by total stars instead of
 * per-level progress.
 */
using UnityEngine;

public class xmLevelItem : MonoBehaviour {
	
	/// <summary>
	/// levelId names the scene "Level"+levelId, while levelLabelNum indexes the per-chapter arrays
	/// in xmGameData.
	/// </summary>
	public int levelId;//关卡总ID
	public int levelLabelNum;//关卡编号
	
	public int starNum;
	
	public bool isLock;
	
	public dfLabel levelLabel;
	
	public dfButton Btbg;
	
	/// <summary>
	/// Read at indices 1 to 3 only; index 0 is never used.
	/// </summary>
	public dfSprite[] stars;
	
	/// <summary>
	/// Clicks on locked buttons are ignored. Chapter 1 level 1 goes through the Loading scene with
	/// loadTo set; every other level loads its scene directly.
	/// </summary>
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) {
		if(isLock){
			return;
		}else{
			xmGameData.selectLevelNum = levelId;
			xmGameData.selectChapterLevelNum = levelLabelNum;
			
			if(xmGameData.selectChapterNum == 1 && xmGameData.selectLevelNum == 1){
				Menu.instance.OpenPage((int)Menu.MenuPageType.startLoading);
				xmtransLoading.loadTo = "Level" + levelId + "";
				Application.LoadLevelAsync("Loading");
			}else{
				Menu.instance.OpenPage((int)Menu.MenuPageType.startLoading);
				Application.LoadLevelAsync("Level" + levelId + "");
			}
		}
	}
	void Awake(){
		levelLabel = GetComponentInChildren<dfLabel>();
		Btbg = GetComponent<dfButton>();
	}

	public void Init(){
		levelLabel.Text = levelLabelNum.ToString();
		if(xmGameData.selectChapterNum == 5){
			// Each chapter-5 level needs 25 total stars per label number, so label 3 unlocks at
			// 75. Unlocking writes 5 into chapter5LevelDatas. Failing writes 0 only for labels up
			// to 15; higher labels keep their previous isLock and data.
			if(xmGameData.GetAllLevelStars() >= levelLabelNum * 25){
				xmGameData.chapter5LevelDatas[levelLabelNum] = 5;
				isLock = false;
				Btbg.BackgroundSprite = "egg";
				levelLabel.IsVisible = true;
			}else{
				if(levelLabelNum <= 15){
					isLock = true;
					xmGameData.chapter5LevelDatas[levelLabelNum] = 0;
					Btbg.BackgroundSprite = "egg2";
					levelLabel.IsVisible = false;	
				}
			}
			
			// Chapter 5 hides every star first; SetChapter5Stars may then show the middle one.
			foreach(var star in stars){
				if(star != null){
					star.IsVisible = false;
				}
			}
			SetChapter5Stars();
		}else{
			foreach(var star in stars){
				if(star != null){
					star.IsVisible = true;
				}
			}
			SetStars(starNum);
		}
		// Chapters 1 to 4 unlock a level when its chapter data is 5 or it has at least one star.
		if(xmGameData.selectChapterNum == 1){
			if(xmGameData.chapter1LevelDatas[levelLabelNum] == 5 || xmGameData.level1StarNum[levelLabelNum] > 0){
				isLock = false;
			}else{
				isLock = true;
			}
		}else if(xmGameData.selectChapterNum == 2){
			if(xmGameData.chapter2LevelDatas[levelLabelNum] == 5 || xmGameData.level2StarNum[levelLabelNum] > 0){
				isLock = false;
			}else{
				isLock = true;
			}
		}else if(xmGameData.selectChapterNum == 3){
			if(xmGameData.chapter3LevelDatas[levelLabelNum] == 5 || xmGameData.level3StarNum[levelLabelNum] > 0){
				isLock = false;
			}else{
				isLock = true;
			}
		}else if(xmGameData.selectChapterNum == 4){
			if(xmGameData.chapter4LevelDatas[levelLabelNum] == 5 || xmGameData.level4StarNum[levelLabelNum] > 0){
				isLock = false;
			}else{
				isLock = true;
			}
		}
		
		// The chapter-5 branch already set the sprite and label above, so only the other chapters
		// apply SetLock or SetUnLock.
		if(xmGameData.selectChapterNum != 5){
			if(isLock){
				SetLock();
			}else{
				SetUnLock();
			}
		}
	}
	
	
	public void Show(){
		gameObject.SetActive(true);
	}		
	public void Hide(){
		gameObject.SetActive(false);
	}
	public void SetLock(){
		Btbg.BackgroundSprite = "egg2";
		levelLabel.IsVisible = false;
		stars[1].Opacity = 0;
		stars[2].Opacity = 0;
		stars[3].Opacity = 0;
	}
	public void SetUnLock(){
		Btbg.BackgroundSprite = "egg";
		levelLabel.IsVisible = true;
	}
	
	void SetChapter5Stars(){
		// Locked chapter-5 levels are skipped. Otherwise the middle star shows fully for a value
		// of 1 and at half opacity for 0; any other value leaves it unchanged.
		if(xmGameData.chapter5LevelDatas[levelLabelNum] != 0){
			if(xmGameData.level5StarNum[levelLabelNum] == 1){
				stars[2].SpriteName = "2Chamber of Secrets4";
				stars[2].IsVisible = true;
				stars[2].Opacity = 1f;
			}else if(xmGameData.level5StarNum[levelLabelNum] == 0){
				stars[2].SpriteName = "2Chamber of Secrets4";
				stars[2].IsVisible = true;
				stars[2].Opacity = 0.5f;
			}
		}
	}
	
	
	/// <summary>
	/// Handles counts 0 to 3; for example, 2 gives two full stars and one at half opacity. Other
	/// counts keep the previous opacities but still swap the middle sprite.
	/// </summary>
	public void SetStars(int starCount){
		stars[2].SpriteName = "Element (5)";
		if(starCount == 0){
			stars[1].Opacity = 0f;
			stars[2].Opacity = 0f;
			stars[3].Opacity = 0f;
		}else if(starCount == 1){
			stars[1].Opacity = 1f;
			stars[2].Opacity = 0.5f;
			stars[3].Opacity = 0.5f;
		}else if(starCount == 2){
			stars[1].Opacity = 1f;
			stars[2].Opacity = 1f;
			stars[3].Opacity = 0.5f;
		}else if(starCount == 3){
			stars[1].Opacity = 1f;
			stars[2].Opacity = 1f;
			stars[3].Opacity = 1f;
		}
	}
	
	
	
	public void CreatStar(){
		
    }
		
	public void KillStar(){
	
	}
}

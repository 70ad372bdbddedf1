/*
 * Level-end screen. Init scores 1 to 3 stars: one base star, one for the challenge flag and one
 * for a crystal. It keeps the best score, opens the played level and the next one, and saves. It
 * then shows the stars and the challenge time.
 */
using UnityEngine;

public class xmGameEnd : MonoBehaviour
{
	public static xmGameEnd instance;

	public Animator anim;

	public dfSprite[] stars;

	public dfLabel timeLabel;

	public int starNum;

	void Awake()
	{
		instance = this;
	}

	public void Init()
	{
		starNum = 1;
		if (xmGameData.gameType1Done)
		{
			starNum++;
		}
		if (xmGameData.getCrystal)
		{
			starNum++;
		}

		int chapter = xmGameData.selectChapterNum;
		int level = xmGameData.GetChapterLevelNum(chapter);
		int[] levelStars = null;
		int[] levelDatas = null;
		// Only chapters 1 to 4 record progress here; for any other chapter the arrays stay null,
		// the update below is skipped, and the data is still saved.
		if (chapter == 1)
		{
			levelStars = xmGameData.level1StarNum;
			levelDatas = xmGameData.chapter1LevelDatas;
		}
		else if (chapter == 2)
		{
			levelStars = xmGameData.level2StarNum;
			levelDatas = xmGameData.chapter2LevelDatas;
		}
		else if (chapter == 3)
		{
			levelStars = xmGameData.level3StarNum;
			levelDatas = xmGameData.chapter3LevelDatas;
		}
		else if (chapter == 4)
		{
			levelStars = xmGameData.level4StarNum;
			levelDatas = xmGameData.chapter4LevelDatas;
		}

		// The range check skips global level numbers that map outside the chapter.
		if (levelStars != null && level >= 1 && level <= xmGameData.chapterLevelNums[chapter])
		{
			// Stars only rise: a replay with fewer stars keeps the old best.
			if (levelStars[level] < starNum)
			{
				levelStars[level] = starNum;
			}
			levelDatas[level] = 5;
			// The last level of a chapter opens nothing more, and chapter locks are not changed
			// here.
			if (level < xmGameData.chapterLevelNums[chapter])
			{
				levelDatas[level + 1] = 5;
			}
		}
		xmGameData.SaveLevelData();

		if (stars != null)
		{
			// stars[0] is skipped. With starNum 2, stars 1 and 2 are opaque and the rest are half
			// transparent.
			for (int i = 1; i < stars.Length; i++)
			{
				if (stars[i] != null)
				{
					stars[i].IsVisible = true;
					stars[i].Opacity = i <= starNum ? 1f : 0.5f;
				}
			}
		}
		if (timeLabel != null && xmCurrentChallange.instance != null)
		{
			// Time is cut to whole seconds: 12.9 shows as 12.
			timeLabel.Text = ((int)xmCurrentChallange.instance.useTime).ToString();
		}
	}
}

/*
 * Chapter button. Init treats the chapter as unlocked only when its saved lock value is 5 and
 * shows the lock sprite to match. A click on an unlocked chapter stores its id and opens the level
 * select page.
 */
using UnityEngine;

public class xmChapterItem : MonoBehaviour
{
	public int chapterId;

	public bool isLock;

	public dfSprite lockSprite;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		isLock = xmGameData.chapterLocks[chapterId] != 5;
		if (lockSprite != null)
		{
			lockSprite.IsVisible = isLock;
		}
	}

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (isLock)
		{
			return;
		}
		xmGameData.selectChapterNum = chapterId;
		Menu.currentPage = Menu.MenuPageType.SelectLevel;
		Menu.instance.OpenPage((int)Menu.MenuPageType.SelectLevel);
		Menu.instance.ToChapter0();
	}
}

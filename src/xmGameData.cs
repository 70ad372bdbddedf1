/*
 * Static progress for five chapters, loaded from PlayerPrefs by the static constructor and written
 * back by SaveLevelData. Per-level arrays are one longer than the level count, so levels are
 * indexed from 1 and index 0 is unused. The value 5 marks an open level or chapter, and a role
 * value of 7 sets selectPlayerId. LevelStars and LevelDatas map a chapter to its arrays, and any
 * chapter other than 1 to 4 goes to chapter 5.
 */
using System.Collections.Generic;
using UnityEngine;

public static class xmGameData
{
	public static int selectChapterNum;
	public static int selectLevelNum;
	public static int selectChapterLevelNum;
	public static int selectPlayerId = 1;

	public static int chapter1LevelNum = 36;
	public static int chapter2LevelNum = 36;
	public static int chapter3LevelNum = 36;
	public static int chapter4LevelNum = 24;
	public static int chapter5LevelNum = 15;

	/// <summary>
	/// Indexed by chapter number with a placeholder at 0. The counts are copied when the class
	/// initialises, so changing chapter1LevelNum later neither updates this table nor resizes the
	/// arrays below.
	/// </summary>
	public static int[] chapterLevelNums = { 0, chapter1LevelNum, chapter2LevelNum, chapter3LevelNum, chapter4LevelNum, chapter5LevelNum };
	public static string[] chapterNames = { string.Empty, "Chapter 1", "Chapter 2", "Chapter 3", "Chapter 4", "Chapter 5" };

	public static int[] level1StarNum = new int[chapter1LevelNum + 1];
	public static int[] level2StarNum = new int[chapter2LevelNum + 1];
	public static int[] level3StarNum = new int[chapter3LevelNum + 1];
	public static int[] level4StarNum = new int[chapter4LevelNum + 1];
	public static int[] level5StarNum = new int[chapter5LevelNum + 1];

	public static int[] chapter1LevelDatas = new int[chapter1LevelNum + 1];
	public static int[] chapter2LevelDatas = new int[chapter2LevelNum + 1];
	public static int[] chapter3LevelDatas = new int[chapter3LevelNum + 1];
	public static int[] chapter4LevelDatas = new int[chapter4LevelNum + 1];
	public static int[] chapter5LevelDatas = new int[chapter5LevelNum + 1];

	/// <summary>
	/// chapterLocks and rolesPlayerHave use indices 1 to 5 (0 is the forced-open chapter slot and
	/// an unused role slot); storeItemsPrice uses 1 to 4.
	/// </summary>
	public static int[] chapterLocks = new int[6];
	public static int[] rolesPlayerHave = new int[6];
	public static int[] storeItemsPrice = new int[5];

	/// <summary>
	/// Kept as text but parsed with int.Parse on save, so they must hold integer text.
	/// </summary>
	public static string currentCoins = "0";
	public static string currentCrystal = "0";

	public static int gameItem1Num;
	public static int gameItem2Num;
	public static int gameItem3Num;
	public static int gameItem4Num;

	public static Dictionary<int, string> titleByLevel = new Dictionary<int, string>();
	public static Dictionary<int, string> titleInforByLevel = new Dictionary<int, string>();
	public static Dictionary<int, string> titleSpriteByLevel = new Dictionary<int, string>();
	public static Dictionary<int, string> trainingStartTitle = new Dictionary<int, string>
	{
		{1, "Training 1"},
		{2, "Training 2"},
		{3, "Training 3"},
	};

	public static float shiTouAddSpeed = 4f;
	public static bool gameType1Done = true;
	public static bool getCrystal = false;

	/// <summary>
	/// Runs once before the class is first used; InitPrice reads the costs from CritterEscape at
	/// that moment.
	/// </summary>
	static xmGameData()
	{
		InitPrice();
		ResetLevelData();
	}

	public static void InitPrice()
	{
		storeItemsPrice[1] = CritterEscape.LightningPurchaseCost;
		storeItemsPrice[2] = CritterEscape.GhostPurchaseCost;
		storeItemsPrice[3] = CritterEscape.BeakerPurchaseCost;
		storeItemsPrice[4] = CritterEscape.MightyMuckPurchaseCost;
	}

	public static void InitEvaluate()
	{
		getCrystal = false;
		gameType1Done = true;
		CritterEscape.challangeData = new ChallangeData(1);
	}

	public static void ResetLevelData()
	{
		for (int chapter = 1; chapter <= 5; chapter++)
		{
			int[] stars = LevelStars(chapter);
			int[] datas = LevelDatas(chapter);
			for (int i = 1; i < stars.Length; i++)
			{
				stars[i] = PlayerPrefs.GetInt("xmStar" + chapter + "_" + i, 0);
				// By default, level 1 of chapters 1 to 4 starts open, and every chapter 5 level
				// starts closed.
				datas[i] = PlayerPrefs.GetInt("xmOpen" + chapter + "_" + i, (i == 1 && chapter <= 4) ? 5 : 0);
			}
			// By default chapters 1 and 5 start unlocked; slot 0 is always set open afterwards.
			chapterLocks[chapter] = PlayerPrefs.GetInt("xmChapterLock" + chapter, (chapter == 1 || chapter == 5) ? 5 : 0);
		}
		chapterLocks[0] = 5;

		selectPlayerId = 1;
		for (int i = 1; i < rolesPlayerHave.Length; i++)
		{
			// Role 1 defaults to 7. The last role stored as 7 becomes selectPlayerId: if roles 1
			// and 3 are both 7, 3 is selected.
			rolesPlayerHave[i] = PlayerPrefs.GetInt("xmRole" + i, i == 1 ? 7 : 0);
			if (rolesPlayerHave[i] == 7)
			{
				selectPlayerId = i;
			}
		}

		currentCoins = PlayerPrefs.GetInt("xmCoins", 0).ToString();
		currentCrystal = PlayerPrefs.GetInt("xmCrystal", 0).ToString();
		gameItem1Num = PlayerPrefs.GetInt("xmItem1", 0);
		gameItem2Num = PlayerPrefs.GetInt("xmItem2", 0);
		gameItem3Num = PlayerPrefs.GetInt("xmItem3", 0);
		gameItem4Num = PlayerPrefs.GetInt("xmItem4", 0);
	}

	public static void SaveLevelData()
	{
		for (int chapter = 1; chapter <= 5; chapter++)
		{
			int[] stars = LevelStars(chapter);
			int[] datas = LevelDatas(chapter);
			for (int i = 1; i < stars.Length; i++)
			{
				PlayerPrefs.SetInt("xmStar" + chapter + "_" + i, stars[i]);
				PlayerPrefs.SetInt("xmOpen" + chapter + "_" + i, datas[i]);
			}
			PlayerPrefs.SetInt("xmChapterLock" + chapter, chapterLocks[chapter]);
		}
		for (int i = 1; i < rolesPlayerHave.Length; i++)
		{
			PlayerPrefs.SetInt("xmRole" + i, rolesPlayerHave[i]);
		}

		// The keys match ResetLevelData, so a reload restores exactly what is written here;
		// PlayerPrefs.Save writes them to disk.
		PlayerPrefs.SetInt("xmCoins", int.Parse(currentCoins));
		PlayerPrefs.SetInt("xmCrystal", int.Parse(currentCrystal));
		PlayerPrefs.SetInt("xmItem1", gameItem1Num);
		PlayerPrefs.SetInt("xmItem2", gameItem2Num);
		PlayerPrefs.SetInt("xmItem3", gameItem3Num);
		PlayerPrefs.SetInt("xmItem4", gameItem4Num);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Sums chapters 1 to 4 only. The matching maximum below is (36+36+36+24)*3 = 396.
	/// </summary>
	public static int GetAllLevelStars()
	{
		int stars = 0;
		for (int chapter = 1; chapter <= 4; chapter++)
		{
			int[] levelStars = LevelStars(chapter);
			for (int i = 1; i < levelStars.Length; i++)
			{
				stars += levelStars[i];
			}
		}
		return stars;
	}

	public static int GetAllStarsNum()
	{
		return (chapter1LevelNum + chapter2LevelNum + chapter3LevelNum + chapter4LevelNum) * 3;
	}

	/// <summary>
	/// Turns the global selectLevelNum into a level within the chapter. Chapters 1 to 3 hold 36
	/// each, so global 40 in chapter 2 is level 4. Chapter 4 subtracts 139, so 140 is level 1.
	/// Chapter 5 spans two ranges: 109 to 120 give levels 1 to 12, and from 164 on the offset is
	/// 151, so 164 is level 13 and 166 is level 15.
	/// </summary>
	public static int GetChapterLevelNum(int chapter)
	{
		if (chapter <= 3)
		{
			return selectLevelNum - (chapter - 1) * 36;
		}
		else if (chapter == 4)
		{
			return selectLevelNum - 139;
		}
		else if (selectLevelNum <= 120)
		{
			return selectLevelNum - 108;
		}
		return selectLevelNum - 164 + 13;
	}

	/// <summary>
	/// Any chapter other than 1 to 4 falls through to chapter 5's array.
	/// </summary>
	static int[] LevelStars(int chapter)
	{
		switch (chapter)
		{
			case 1:
				return level1StarNum;
			case 2:
				return level2StarNum;
			case 3:
				return level3StarNum;
			case 4:
				return level4StarNum;
		}
		return level5StarNum;
	}

	static int[] LevelDatas(int chapter)
	{
		switch (chapter)
		{
			case 1:
				return chapter1LevelDatas;
			case 2:
				return chapter2LevelDatas;
			case 3:
				return chapter3LevelDatas;
			case 4:
				return chapter4LevelDatas;
		}
		return chapter5LevelDatas;
	}
}

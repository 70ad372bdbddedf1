/*
 * Holds one chapter's index, name, levels, zone, flag and two GUI rectangles. Both constructors
 * copy the given levels into a new list, so later additions to or removals from the caller's list
 * leave Levels unchanged. Zone is not set by either constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChapterData
{
	public int Index;

	public string Name;

	public List<LevelData> Levels;

	public string Zone;

	public bool NYI;

	public Rect guiLogoRect;

	public Rect guiTextRect;

	public ChapterData(int index, string name, List<LevelData> levels, Rect guilogorect, Rect guitextrect)
	{
		Index = index;
		Name = name;
		Levels = new List<LevelData>();
		foreach (LevelData level in levels)
		{
			Levels.Add(level);
		}
		guiLogoRect = guilogorect;
		guiTextRect = guitextrect;
	}

	public ChapterData(int index, string name, List<LevelData> levels, Rect guilogorect, Rect guitextrect, bool nyi)
	{
		Index = index;
		Name = name;
		Levels = new List<LevelData>();
		foreach (LevelData level in levels)
		{
			Levels.Add(level);
		}
		guiLogoRect = guilogorect;
		guiTextRect = guitextrect;
		NYI = nyi;
	}
}

/*
 * Data for one zone: index, name, chapters and a GUI background rectangle. The constructor copies
 * the chapter list, so later changes to the caller's list do not reach the zone.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZoneData
{
	public int Index;

	public string Name;

	public List<ChapterData> Chapters;

	public Rect guiBackgroundRect;

	public ZoneData(int index, string name, List<ChapterData> chapters, Rect guibackgroundrect)
	{
		Index = index;
		Name = name;
		Chapters = new List<ChapterData>();
		foreach (ChapterData chapter in chapters)
		{
			Chapters.Add(chapter);
		}
		guiBackgroundRect = guibackgroundrect;
	}
}

/*
 * Serializable record of one level: its index, name, challenge type, an optional first-time
 * display string and a speedy time. The four constructors differ only in which of the last two
 * values they take. Any value not passed is set to null or 0.
 */
using System;

[Serializable]
public class LevelData
{
	public int Index;
	public string Name;
	public CritterEscape.ChallengeTypes Challenge;
	public String FirstTimeDisplay;	
	public float SpeedyTime;
	
	public LevelData(int index, string name, CritterEscape.ChallengeTypes challenge)
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		// This constructor takes no display string, so the field is null rather than an empty
		// string.
		FirstTimeDisplay = null;
		SpeedyTime = 0;
	}
	public LevelData(int index, string name, CritterEscape.ChallengeTypes challenge, string firstTimeDisplay)
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		FirstTimeDisplay = firstTimeDisplay;
		SpeedyTime = 0;
	}
	public LevelData(int index, string name, CritterEscape.ChallengeTypes challenge, string firstTimeDisplay, float speedyTime)
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		FirstTimeDisplay = firstTimeDisplay;
		SpeedyTime = speedyTime;
	}
	public LevelData(int index, string name, CritterEscape.ChallengeTypes challenge, float speedyTime)
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		FirstTimeDisplay = null;
		SpeedyTime = speedyTime;
	}
}

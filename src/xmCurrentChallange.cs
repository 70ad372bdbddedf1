/*
 * Keeps the latest instance and times a challenge. After StartTimeMode, useTime grows by frame
 * time only while gameplay is active. UpdateChallange copies the completion flag from xmGameData.
 */
using UnityEngine;

public class xmCurrentChallange : MonoBehaviour
{
	public static xmCurrentChallange instance;

	public static bool isStimeModeStart = false;

	public float useTime;

	public bool challangeDone = true;

	void Awake()
	{
		instance = this;
		isStimeModeStart = false;
		useTime = 0f;
		challangeDone = true;
	}

	void Update()
	{
		if (isStimeModeStart && CritterEscape.GameplayActive)
		{
			useTime += Time.deltaTime;
		}
	}

	public void StartTimeMode()
	{
		isStimeModeStart = true;
		useTime = 0f;
	}

	public void UpdateChallange()
	{
		challangeDone = xmGameData.gameType1Done;
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelScript : MonoBehaviour 
{
	private float TimeAtLoad;
	
	/// <summary>
	/// Construct the game and hud prefabs.
	/// </summary>
	void Awake()
	{
		// The game UI is created in Awake so it exists before Start shows the HUD menu.
		Instantiate(Resources.Load("xmGameUI"));
	}
	
	/// <summary>
	/// Set the default player amount to 0, hide unnecessary menus, setup the level, and load all sounds.
	/// </summary>
	void Start () 
	{
		// Coins start at zero on every level load.
		CritterEscape.PlayerCoins = 0;
		CritterEscape.DisplayMenu("NONE");
		CritterEscape.ActiveLevelScript = this;
		SetupLevel();
		
		LoadSounds();
		// The fade stays at full alpha for half a second before Update starts changing it.
		StartCoroutine(FadeCountdown());
		
	}
		
	bool ReadyToFade;

	
	IEnumerator FadeCountdown()
	{
		yield return new WaitForSeconds(.5f);
		ReadyToFade = true;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.H))
		{
			HUD.ToggleHudDisplay();
		}
		
		if(Input.GetKeyDown(KeyCode.M))
		{
			CritterEscape.ToggleMusic();
		}
		
		
		if( ReadyToFade )
		{
			if( CritterEscape.LevelFadeIn )
			{
				if( CritterEscape.LevelFadeAlpha > 0 )
				{
					// Fades at 3 alpha per second, so it goes from 1 to 0 in about a third of a
					// second, then clamps at 0.
					CritterEscape.LevelFadeAlpha-= (1f * Time.deltaTime) * 3f;
				}
				if( CritterEscape.LevelFadeAlpha < 0 )
				{
					CritterEscape.LevelFadeAlpha = 0;
				}
			}
			else 
			{
				if( CritterEscape.LevelFadeAlpha < 1 )
				{
					// Fades out at the same rate, clamped at 1.
					CritterEscape.LevelFadeAlpha+= (1f * Time.deltaTime) * 3f;
				}
				if( CritterEscape.LevelFadeAlpha > 1 )
				{
					CritterEscape.LevelFadeAlpha = 1f;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Virtual function to override in the chapter scripts.
	/// </summary>
	public virtual void LoadSounds()
	{
		
	}
	
	/// <summary>
	/// Setups everything on a level load. Critters Sleep Distance, player and main camera, and sends an xmOnLevelLoad message to the current level.
	/// </summary>
	public virtual void SetupLevel()
	{
		// Start resets the fade to opaque and fading in, then sends xmOnLevelLoad to spawn the
		// player.
		CritterEscape.SleepDistance = 2700f;
		
		// Adds the camera controller only if it is missing, but SpriteCamera is added on every
		// call.
		if (Camera.mainCamera.gameObject.GetComponent<CameraController>() == null)
		{
			Camera.mainCamera.gameObject.AddComponent<CameraController>();
		}

		CritterEscape.TimeLevelStarted = Time.time;
		Camera.mainCamera.gameObject.AddComponent<SpriteCamera>();
		
		CritterEscape.LevelFadeAlpha = 1f;
		CritterEscape.LevelFadeIn = true;
		
		// DontRequireReceiver lets levels without the handler load without an error.
		SendMessage("xmOnLevelLoad", SendMessageOptions.DontRequireReceiver);
		CritterEscape.DisplayMenu("HUD");
	}
	
	
	/// <summary>
	/// Called when a level is unloaded. If the user leaves the level, we reset their purchases and track the total session time of levels.
	/// </summary>
	public void OnLevelUnload()
	{
		PauseMenu.ResetPurchases();
		
		// TimeAtLoad is set only when the player spawns; if no spawn happened, it is zero and the
		// elapsed time counts from startup.
		float TimeElapsed = Time.time - TimeAtLoad;
		CritterEscape.TrackEvent("Time Logged In Levels", TimeElapsed, true);
		
		// The fail count survives only while the same level is retried.
		if (CritterEscape.LastLevelPlayed != CritterEscape.CurrentLevel)
		{
			CritterEscape.LevelFailCount = 0;
		}
		
		CritterEscape.LastLevelPlayed = xmGameData.selectLevelNum;
	}

	
	/// <summary>
	/// Special function for the first level prefab. This function will load the Critters and Player from the prefabs.
	/// </summary>
	public void xmOnLevelLoad() 
	{
		GameObject TempPlayer = (GameObject)UnityEngine.Object.Instantiate( CritterEscape.PlayerPrefab );
		CritterEscape.Player = TempPlayer.GetComponent<CEPlayer>();
		
		GameObject StartPoint = GameObject.FindGameObjectWithTag("StartPoint");
		// Needs exactly one object tagged StartPoint; the player spawns one unit above it.
		TempPlayer.transform.position = StartPoint.transform.position + Vector3.up;
		TempPlayer.transform.rotation = StartPoint.transform.rotation;
		
		//Make sure the critters and platforms to end up in their right spot.
		SendMessage("OnLevelStart", SendMessageOptions.DontRequireReceiver);
		
		CritterEscape.GameplayEnded = false;
		
		//Set the sound theme back to main.
		CritterEscape.SetThemeToBase();
		
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
		{
			CritterEscape.ActiveLineDrawer = gameObject.AddComponent<LineDrawer>();
		}
		
		TimeAtLoad = Time.time;
	}
	
	/// <summary>
	/// Called when a level is loaded. Instantiates the player object, and places it at the correct starting location.
	/// </summary>
	public void OnLevelLoad() 
	{
		Debug.Log("Level Loading");
		// CD is read but never used.
		ChapterData CD = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
		
		GameObject TempPlayer = (GameObject)UnityEngine.Object.Instantiate( CritterEscape.PlayerPrefab );
		CritterEscape.Player = TempPlayer.GetComponent<CEPlayer>();
		
		GameObject StartPoint = GameObject.FindGameObjectWithTag("StartPoint");
		TempPlayer.transform.position = StartPoint.transform.position + Vector3.up;
		TempPlayer.transform.rotation = StartPoint.transform.rotation;
		
		//Make sure the critters and platforms to end up in their right spot.
		SendMessage("OnLevelStart", SendMessageOptions.DontRequireReceiver);
				
		CritterEscape.GameplayEnded = false;
		
		Debug.Log("Level Finished Loading");
		
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
		{
			CritterEscape.ActiveLineDrawer = gameObject.AddComponent<LineDrawer>();
		}
				
		TimeAtLoad = Time.time;
	}
	
	/// <summary>
	/// Called when a level is completed. Plays the end level sound, tracks the completion and checks the achievement count.
	/// </summary>
	public void OnLevelComplete()
	{
		string chapter = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter].Index.ToString();
		int levelIndex = CritterEscape.GetAdjustedIndex();
		
		// The door sound plays only for chapters with Index 1 to 4.
		if( chapter == "1" || chapter == "2" || chapter == "3" || chapter == "4" )
		{
			CritterEscape.PlaySound(CritterEscape.sEndLevelDoor, Vector3.zero);
		}
		
		CritterEscape.TrackEvent("Levels Completed", true);
		
		//Mousa Tousa Achievement
		if (CritterEscape.GetAchievementCount() >= 300)
		{
			if(PlayerPrefs.GetInt("AC5") == 0)
			{
				PlayerPrefs.SetInt("AC5", 1);
			}
		}	
	}
	
	/// <summary>
	/// Called when a level is failed. Plays the sound, and zeros out the music.
	/// </summary>
	public void OnLevelFailed () 
	{
		CritterEscape.PlaySound(CritterEscape.sLevelFailed, Vector3.zero);
		// Mutes the theme only when both the game and theme exist.
		if( CritterEscape.Game != null && CritterEscape.Game.ActiveTheme != null )
		{
			CritterEscape.Game.ActiveTheme.volume = 0f;
		}
		
		int levelIndex = CritterEscape.GetAdjustedIndex();
		
		Dictionary<string,string> levelDictionary = new Dictionary<string, string>();
		levelDictionary.Add("level", CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter].Index.ToString()+"-"+levelIndex);

		// Counts a failure only when the last level played matches the current one; OnLevelUnload
		// resets it otherwise.
		if( CritterEscape.LastLevelPlayed == CritterEscape.CurrentLevel )
		{
			CritterEscape.LevelFailCount++;
		}
	}
	
}

using System.Collections.Generic;
using UnityEngine;

public class GameCenterController : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; the object survives scene loads, so one instance serves the whole session.
	/// </summary>
	public static GameCenterController instance = null;
	public static bool PlayerAuthenticated = false;
	public static bool HasNotifiedOfAuthenticationFailure = false;
	
  	/// <summary>
  	/// Both queues are created in Awake and stay empty until something adds to them.
  	/// </summary>
  	public List<KeyValuePair<string, float>> UploadAchievementQueue;
	public List<KeyValuePair<string, int>> UploadScoreQueue;
	
	
	public static void PostAchievement(string id, float percentageComplete)
	{
		
	}
	
	public static void ShowLeaderboard(string boardId)
	{
	}
	
	public static void PostScore(string boardId, int score)
	{
	}
	
	//Start everything up.
	public static void Init()
	{
		// Creates the controller only while the player is not authenticated.
		if(!PlayerAuthenticated && GameCenterControllerSingleton())
		{
			return;
		}
	}
	
	//When the user has successfully logged in, we post everything that was queued.
	public void OnPlayerAuthenticationSuccess()
	{
		// Guarded so the queues are flushed once per session.
		if (!PlayerAuthenticated)
		{
			PlayerAuthenticated = true;
			
			//Post the queued achievements and scores.
			foreach(KeyValuePair<string,float> pair in UploadAchievementQueue)
			{
				PostAchievement(pair.Key, pair.Value);
			}
			
			foreach(KeyValuePair<string,int> pair in UploadScoreQueue)
			{
				PostScore(pair.Key, pair.Value);
			}
		}
	}
	
	public void OnPlayerAuthenticationFail(string error)
	{
	
		// Records only the first failure, so the user is told about it at most once.
		if (!HasNotifiedOfAuthenticationFailure)
		{
			HasNotifiedOfAuthenticationFailure = true;
		}
	}
	
	//When the script first starts up, we setup our lists.
	void Awake() 
	{
        instance = this;
        DontDestroyOnLoad(this);
		UploadAchievementQueue = new List<KeyValuePair<string, float>>();
		UploadScoreQueue = new List<KeyValuePair<string, int>>();
    }
	
	void Start () 
	{
	}
	
	void OnDestroy () 
	{
	}
	
	//Creates the controller object if there isn't one yet.
	public static bool GameCenterControllerSingleton()
	{
  	    // Adding the component runs Awake, which sets instance and builds the queues before this
  	    // returns.
  	    if (instance == null) 
 	    {
			//Create a new game object.
        	var go = new GameObject("GameCenterController");
				
			//Add this component to the game object.
        	instance = go.AddComponent<GameCenterController>();

			if (instance == null)
			{
				return false;
			}
			
			return true;
		}
		return true;
	}
	
	void AlertButtonClicked(string text) 
	{
    }
  
	
}

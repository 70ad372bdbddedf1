using UnityEngine;
using System.Collections;

public class CutsceneManager : MonoBehaviour
{
	 //On the first frame of the cutscene we hide the menus and record that the cutscene has been seen.
     IEnumerator Start() 
	 {	
	 	// Runs as a coroutine so it can wait four frames before moving on; the flags are written
	 	// and saved first so a quit during those frames still keeps them.
	 	Debug.Log("Loading Cutscene: " + CritterEscape.CutsceneToLoad);
		CritterEscape.DisplayMenu("NONE");
		if (!CritterEscape.IsMediaCutscene)
		{
			// Only a non-media cutscene marks MC1 or MC12 and saves; a media replay saves nothing.
			if(CritterEscape.CutsceneToLoad == "CritterEscape_Intro.mp4")
			{
				PreviewLabs.PlayerPrefs.SetInt("MC1",1);
			}
			// The outro name carries the current language, so switching language mid-cutscene
			// would stop this match.
			if(CritterEscape.CutsceneToLoad == "CritterEscape_Outro_" + CritterEscape.CurrentLanguage + ".mp4" )
			{
				PreviewLabs.PlayerPrefs.SetInt("MC12",1);
			}
			CritterEscape.SaveGameData();
		}
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		MovieFinishedPlaying();
	}
	
	IEnumerator PlayMovieTexture()
	{

		yield return null;
	}
	
	//When playback has completed we will load the next scene based on the CutsceneToLoad variable.
	public void MovieFinishedPlaying()
	{
		Debug.Log("Movie Finished Playing");
		// A media replay always returns to the main menu on the media page, and the flag is
		// cleared so the next cutscene takes the story path.
		if(CritterEscape.IsMediaCutscene)
		{
			CritterEscape.IsMediaCutscene = false;
			CritterEscape.DefaultMenu = "MediaMenu";
			Application.LoadLevel("MainMenu");
		}
		else if (CritterEscape.CutsceneToLoad == "CritterEscape_Intro.mp4")
		{
			HelpScreen.IsFirstPlay = false;
			CritterEscape.CurrentChapter = 0;
			CritterEscape.ReturnToChapterSelect();
		}
		else if (CritterEscape.CutsceneToLoad == "CritterEscape_Outro_" + CritterEscape.CurrentLanguage + ".mp4")
		{
			Debug.Log("Calling Level Completed for: CritterEscape_Outro.mp4");
			// The outro ends on a fully faded screen before completing the level.
			CritterEscape.LevelFadeAlpha = 1f;
			CritterEscape.LevelCompleted();
		}
		else 
		{
			Debug.Log("Defaulting to start menu.");
			CritterEscape.ReturnToStartMenu();
		}
	}
}

/*
 * After a one-second wait, it plays movies.mp4 full screen only when isStartPlay is not yet saved,
 * storing that key first. It then loads Menu either way.
 */
using UnityEngine;
using System.Collections;

public class xmMovieScene : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(1f);
		PlayMovies();
	}

	void PlayMovies()
	{
		if(!PlayerPrefs.HasKey("isStartPlay")){
			PlayerPrefs.SetInt("isStartPlay", 2);
			Handheld.PlayFullScreenMovie ("movies.mp4",Color.black,FullScreenMovieControlMode.Full);
			Load();
		}else{
			Application.LoadLevel("Menu");
			
		}
	}
	void Load(){
		Application.LoadLevel("Menu");
	}
}

/*
 * At start, sets the music volume from the setting and shows the menu named NONE. It then waits
 * frame by frame until PasswordAccepted becomes true, and then shows the default menu.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class StartMenuController : MonoBehaviour
{
	public string LoginPassword;

	public static bool PasswordAccepted = false;

	IEnumerator Start()
	{
		audio.volume = CritterEscape.Setting_MusicEnabled ? 1f : 0f;
		CritterEscape.DisplayMenu("NONE");
		while (!PasswordAccepted)
		{
			yield return null;
		}
		CritterEscape.DisplayMenu(CritterEscape.DefaultMenu);
	}
}

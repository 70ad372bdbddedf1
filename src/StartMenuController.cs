using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class StartMenuController : MonoBehaviour
{
	public string LoginPassword;

	public static bool PasswordAccepted = false;

	void Start()
	{
		audio.volume = CritterEscape.Setting_MusicEnabled ? 1f : 0f;
		CritterEscape.DisplayMenu(CritterEscape.DefaultMenu);
	}
}

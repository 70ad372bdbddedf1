/*
 * Starts a scene from cleared, saved preferences, like a first install.
 */
using PlayerHost;
using UnityEngine;

static class Play
{
	public static string FirstLaunch(string scene)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		return Player.Boot(scene, false);
	}
}

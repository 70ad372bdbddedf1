// Stand-in for PreviewLabs.PlayerPrefs (PreviewLabs' PlayerPrefs plug-in): hands each call on to UnityEngine.PlayerPrefs, so both names share one store.
namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		public static int GetInt(string key)
		{
			return UnityEngine.PlayerPrefs.GetInt(key);
		}

		public static void SetInt(string key, int value)
		{
			UnityEngine.PlayerPrefs.SetInt(key, value);
		}
	}
}

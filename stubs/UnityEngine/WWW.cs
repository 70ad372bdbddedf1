// Stand-in for UnityEngine.WWW (Unity 4 API): a download that fails at once, as there is no network; yielding it resumes next frame.
namespace UnityEngine
{
	public class WWW
	{
		readonly string requestUrl;

		public WWW(string url)
		{
			requestUrl = url;
		}

		public bool isDone
		{
			get { return true; }
		}

		public string error
		{
			get { return "Could not load " + requestUrl + ": no network"; }
		}

		public Texture2D texture
		{
			get { return null; }
		}
	}
}

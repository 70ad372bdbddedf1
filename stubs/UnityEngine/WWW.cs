// Stand-in for UnityEngine.WWW (Unity 4 API): a download that fails at once, as there is no network (its error says so; it has no texture and nothing to dispose); yielding it resumes next frame.
namespace UnityEngine
{
	public class WWW
	{
		public WWW(string url)
		{
		}

		public bool isDone
		{
			get { return true; }
		}

		public Texture2D texture
		{
			get { return null; }
		}

		public string error
		{
			get { return "no network"; }
		}

		public void Dispose()
		{
		}
	}
}

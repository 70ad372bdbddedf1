// Stand-in for UnityEngine.SystemInfo (Unity 4 API): facts about the device; one fixed identity.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return "00000000-0000-0000-0000-000000000000"; }
		}
	}
}

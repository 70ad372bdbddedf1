// Stand-in for UnityEngine.AndroidJavaClass (Unity 4 API): a Java class on the device, reached the same logged way as its objects.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

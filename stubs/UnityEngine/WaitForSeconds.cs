// Stand-in for UnityEngine.WaitForSeconds (Unity 4 API): resumes a coroutine after the given scaled time.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}

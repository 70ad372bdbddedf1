// Stand-in for UnityEngine.AsyncOperation (Unity 4 API): progress of a scene loaded with LoadLevelAsync.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool finished;

		public bool isDone
		{
			get { return finished; }
		}
	}
}

// Stand-in for UnityEngine.Coroutine (Unity 4 API): a running coroutine; yielding it waits until it ends.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingOn;
		internal float resumeTime;
		internal int yieldFrame;

		internal Coroutine()
		{
		}
	}
}

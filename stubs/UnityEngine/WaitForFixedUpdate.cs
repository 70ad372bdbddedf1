// Stand-in for UnityEngine.WaitForFixedUpdate (Unity 4 API): resumes a coroutine after the next fixed step.
namespace UnityEngine
{
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}

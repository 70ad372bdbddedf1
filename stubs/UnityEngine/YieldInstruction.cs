// Stand-in for UnityEngine.YieldInstruction (Unity 4 API): base of the objects a coroutine may yield.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}

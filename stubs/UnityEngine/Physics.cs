// Stand-in for UnityEngine.Physics (Unity 4 API): the fixed-step physics pass the engine driver calls.
namespace UnityEngine
{
	public static partial class Physics
	{
		public static void Simulate()
		{
		}
	}
}

// Stand-in for UnityEngine.Animator (Unity 4 Mecanim): the parameters set on the state machine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

	}
}

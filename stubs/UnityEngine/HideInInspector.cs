// Stand-in for UnityEngine.HideInInspector (Unity 4 API): marks a field the inspector does not show; it changes nothing at run time.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}

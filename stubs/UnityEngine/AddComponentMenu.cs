// Stand-in for UnityEngine.AddComponentMenu (Unity 4 API): the editor menu entry of a component; it changes nothing at run time.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}

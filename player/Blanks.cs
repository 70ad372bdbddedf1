// Stand-in for the blank art of the Unity build: fills each null inspector field of a component with a blank placeholder, as a scene with blank art would.
using System;
using System.Reflection;
using UnityEngine;

namespace PlayerHost
{
	public static class Blanks
	{
		public static T Fill<T>(T component) where T : Component
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.GetValue(component) == null && !field.IsDefined(typeof(HideInInspector), true))
				{
					object blank = Make(field.FieldType, field.Name, component.transform);
					if (blank != null)
					{
						field.SetValue(component, blank);
					}
				}
			}
			return component;
		}

		static object Make(Type type, string name, Transform owner)
		{
			if (type == typeof(GameObject) || type == typeof(Transform) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
			{
				GameObject blank = new GameObject(name);
				blank.transform.parent = owner;
				if (type == typeof(GameObject))
				{
					return blank;
				}
				return type == typeof(Transform) ? (object)blank.transform : blank.AddComponent(type);
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			return null;
		}
	}
}

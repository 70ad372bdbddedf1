// Stand-in for UnityEngine.Resources (Unity 4 API): prefabs from the player's prefab table, text from the Resources folder, blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		public static Func<string, GameObject> PrefabLoader;
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".txt", ".bytes", ".xml", ".json" };

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			Object cached;
			if (loaded.TryGetValue(key, out cached) && cached != null)
			{
				return cached;
			}
			Object result = Find(path, systemTypeInstance);
			if (result != null)
			{
				loaded[key] = result;
			}
			return result;
		}

		static Object Find(string path, Type type)
		{
			if (PrefabLoader != null && type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = Engine.BuildTemplate(() => PrefabLoader(path));
				if (prefab != null)
				{
					return prefab;
				}
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(Folder, path + ext);
					if (File.Exists(file))
					{
						TextAsset text = new TextAsset();
						text.name = Path.GetFileName(path);
						text.data = File.ReadAllBytes(file);
						return text;
					}
				}
			}
			// Unity gives null for a path with no asset, but here an unmatched path still yields a
			// named placeholder: an empty GameObject template, or a new instance of the asked
			// type. Null comes only for abstract types, components, or types without a
			// parameterless constructor.
			if (type == typeof(Object))
			{
				type = PlaceholderType(path);
			}
			if (type == typeof(GameObject))
			{
				return Engine.BuildTemplate(() => new GameObject(Path.GetFileName(path)));
			}
			if (type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
			{
				return null;
			}
			Object placeholder = (Object)Activator.CreateInstance(type, true);
			placeholder.name = Path.GetFileName(path);
			return placeholder;
		}

		static Type PlaceholderType(string path)
		{
			string file = Path.GetFileName(path);
			if (path.Contains("Materials/") || file.EndsWith("Mat") || file.EndsWith("mat") || (file.Length > 1 && file[0] == 'm' && char.IsUpper(file[1])))
			{
				return Engine.FindType("Material") ?? typeof(GameObject);
			}
			if (path.Contains("Sounds/"))
			{
				return Engine.FindType("AudioClip") ?? typeof(GameObject);
			}
			return typeof(GameObject);
		}

		internal static void Reset()
		{
			loaded.Clear();
		}
	}
}

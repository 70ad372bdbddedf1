// Stand-in for the prefabs of the Unity build: each Resources.Load path whose prefab carries game components, and its builder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerHost
{
	public static partial class Prefabs
	{
		static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();

		static Prefabs()
		{
			RegisterMenuPrefabs();
			RegisterLevelPrefabs();
		}

		static partial void RegisterMenuPrefabs();

		static partial void RegisterLevelPrefabs();

		public static void Register(string path, Func<GameObject> build)
		{
			builders[path] = build;
		}

		public static GameObject Build(string path)
		{
			Func<GameObject> build;
			return builders.TryGetValue(path, out build) ? build() : null;
		}
	}
}

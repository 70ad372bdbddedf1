// Stand-in for the scenes of the Unity build: each scene name and the builder that creates its root objects.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerHost
{
	public static partial class Scenes
	{
		public const string StartScene = "Start";

		/// <summary>
		/// names keeps registration order for Application.LevelNames. builders maps each name to
		/// its builder, so registering a name again adds a second entry to names and replaces the
		/// builder.
		/// </summary>
		static readonly List<string> names = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		static Scenes()
		{
			Register("EffectTest", EffectTest);
			RegisterMenuScenes();
			RegisterLevelScenes();
		}

		static partial void RegisterMenuScenes();

		static partial void RegisterLevelScenes();

		public static void Register(string name, Action build)
		{
			names.Add(name);
			builders[name] = build;
		}

		/// <summary>
		/// Returns a read-only view of the live list rather than a copy.
		/// </summary>
		public static IList<string> Names
		{
			get { return names.AsReadOnly(); }
		}

		public static bool Has(string name)
		{
			return builders.ContainsKey(name);
		}

		/// <summary>
		/// Throws KeyNotFoundException for an unregistered name; Boot checks Has before loading.
		/// </summary>
		public static void Build(string name)
		{
			builders[name]();
		}

		/// <summary>
		/// Creates a main camera tagged MainCamera with Camera and Bloom components, places the
		/// Screens prefab, and sets its material's _TimeMod to 0.
		/// </summary>
		static void EffectTest()
		{
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<Bloom>();
			Prefabs.Shown("Screens", null, Vector3.zero, typeof(ShaderScroller)).renderer.sharedMaterial.SetFloat("_TimeMod", 0f);
		}
	}
}

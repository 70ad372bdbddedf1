// Stand-in for the menu prefabs of the Unity build: the "FadeManager" singleton, the start menu intro and the three post-level intros.
using UnityEngine;

namespace PlayerHost
{
	public static partial class Prefabs
	{
		static partial void RegisterMenuPrefabs()
		{
			Register("FadeManager", FadeManagerPrefab);
			Register("Intros/MainIntro", MainIntroPrefab);
			Register("Intros/PostLevel_Good", () => PostLevelPrefab<PostLevel_GoodScript>("PostLevel_Good"));
			Register("Intros/PostLevel_Great", () => PostLevelPrefab<PostLevel_GreatScript>("PostLevel_Great"));
			Register("Intros/PostLevel_Excellent", () => PostLevelPrefab<PostLevel_ExcellentScript>("PostLevel_Excellent"));
		}

		/// <summary>
		/// The fade sprite starts as transparent black (alpha 0), so nothing is covered until it is
		/// faded in.
		/// </summary>
		static GameObject FadeManagerPrefab()
		{
			GameObject go = new GameObject("FadeManager");
			FadeManager fade = go.AddComponent<FadeManager>();
			fade.ps = MenuKit.Control<dfSprite>("Fade", go.transform);
			fade.ps.Color = new Color32(0, 0, 0, 0);
			return go;
		}

		static GameObject MainIntroPrefab()
		{
			GameObject go = new GameObject("MainIntro");
			MainIntroTransition intro = go.AddComponent<MainIntroTransition>();
			intro.Critter1 = AnimatedPart("Critter1", go.transform);
			intro.Critter2 = AnimatedPart("Critter2", go.transform);
			intro.Guard = AnimatedPart("Guard", go.transform);
			Blanks.Fill(intro);
			return go;
		}

		/// <summary>
		/// One generic builder serves all three post-level intros. Their critter, renderer and
		/// helmet fields come from PostLevel_BaseScript. The helmet is parented under the critter.
		/// Blanks.Fill runs last, so only fields still null are given blanks.
		/// </summary>
		static GameObject PostLevelPrefab<T>(string name) where T : PostLevel_BaseScript
		{
			GameObject go = new GameObject(name);
			T intro = go.AddComponent<T>();
			intro.Critter = AnimatedPart("Critter", go.transform);
			intro.CritterRenderer = intro.Critter.AddComponent<SkinnedMeshRenderer>();
			intro.Helmet = new GameObject("Helmet");
			intro.Helmet.transform.parent = intro.Critter.transform;
			Blanks.Fill(intro);
			return go;
		}

		/// <summary>
		/// Unlike Prefabs.Part, no local position is set after parenting.
		/// </summary>
		static GameObject AnimatedPart(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.AddComponent<Animation>();
			return go;
		}
	}
}

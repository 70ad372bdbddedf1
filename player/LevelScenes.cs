// Stand-in for the level scenes of the Unity build: "Level<N>" with its level object, camera, A* ground and one small generic layout of every actor, trap, pickup and switch.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerHost
{
	public static partial class Scenes
	{
		/// <summary>
		/// Scenes "Level1" to "Level200" are registered.
		/// </summary>
		public const int LevelCount = 200;

		static partial void RegisterLevelScenes()
		{
			for (int n = 1; n <= LevelCount; n++)
			{
				// The for-loop variable is shared across iterations. Without this copy every
				// lambda would see its final value, 201.
				int level = n;
				Register("Level" + level, () => BuildLevel(level));
			}
		}

		/// <summary>
		/// The hub is ensured before anything else. Main always has LevelScript and may also get a
		/// per-level script. Assembly.GetType with the bare name "Level" plus n only finds a type
		/// of that name declared outside any namespace; with none found, only the shared scene is
		/// built.
		/// </summary>
		static void BuildLevel(int n)
		{
			EnsureHub();
			GameObject main = new GameObject("Main");
			main.AddComponent<LevelScript>();
			Type script = typeof(LevelScript).Assembly.GetType("Level" + n);
			if (script != null)
			{
				LevelHooks(main.AddComponent(script));
			}

			GameObject cam = new GameObject("_GameCam");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			// The camera sits 30 up and 16 back, pitched 60 degrees down. Falling 30 units at that
			// angle moves it about 17.3 forward, so the view centres near z = 1.3, close to the
			// origin.
			cam.transform.position = new Vector3(0f, 30f, -16f);
			cam.transform.eulerAngles = new Vector3(60f, 0f, 0f);

			// The ground box is centred at -0.6 with height 1, so its top is at y = -0.1. It
			// covers x and z from -100 to 100, enough for the farthest actor at x = 68. It is not
			// a trigger, so it is solid, and it sits on the A* layer.
			GameObject ground = Prefabs.Part("Pathfinding", null, Vector3.zero);
			ground.layer = CritterEscape.AstarLayer;
			Prefabs.Box(ground, new Vector3(0f, -0.6f, 0f), new Vector3(200f, 1f, 200f), false);

			GameObject start = Prefabs.Shown("StartPoint", null, Vector3.zero);
			start.tag = "StartPoint";
			GameObject finish = Prefabs.Shown("FinishPad", null, new Vector3(16f, 0f, 16f), typeof(FinishPadTrigger));
			finish.tag = "FinishPoint";
			// The finish pad is a 4-wide trigger 16 units along both x and z from the start point
			// at the origin.
			Prefabs.Pad(finish, 4f);

			Pickups();
			// Traps returns the laser grid so the floor switch built next can list it as its
			// actor.
			Trap_LaserGrid grid = Traps();
			Switch(grid);
			Enemies();
			Critters();
			Butterflies();
			Decor();
		}

		/// <summary>
		/// Each hook is checked with "as", so any other level script passes through untouched.
		/// Level124 gets three doors at x = -24 and z = -8, 0 and 8, plus the three ProPrefab
		/// paths. Level122 gets its PRO1 to PRO12 fields by reflection; a missing field makes
		/// GetField return null and SetValue throw.
		/// </summary>
		static void LevelHooks(Component hooks)
		{
			Level124 prologue = hooks as Level124;
			if (prologue != null)
			{
				PRO_DoorScript[] doors = new PRO_DoorScript[3];
				for (int i = 0; i < doors.Length; i++)
				{
					doors[i] = Prefabs.Shown("ProDoor" + (i + 1), null, new Vector3(-24f, 0f, -8f + 8f * i), typeof(PRO_DoorScript)).GetComponent<PRO_DoorScript>();
				}
				prologue.ProDoor1 = doors[0];
				prologue.ProDoor2 = doors[1];
				prologue.ProDoor3 = doors[2];
				prologue.ProPrefab1 = Prefabs.Load("Prologue/ProPrefab1");
				prologue.ProPrefab2 = Prefabs.Load("Prologue/ProPrefab2");
				prologue.ProPrefab3 = Prefabs.Load("Prologue/ProPrefab3");
			}
			Level122 stages = hooks as Level122;
			if (stages != null)
			{
				for (int i = 1; i <= 12; i++)
				{
					typeof(Level122).GetField("PRO" + i).SetValue(stages, Prefabs.Load("Prologue/PRO" + i));
				}
			}
		}

		static T Pickup<T>(string name, Vector3 position) where T : CEPickup
		{
			GameObject go = Prefabs.Shown(name, null, position);
			Prefabs.Pad(go, 3f);
			return go.AddComponent<T>();
		}

		/// <summary>
		/// Each pickup gets the same "Effects/Poof" prefab before blanks are filled in. The red
		/// taco differs: its pickup component and pad sit on a child named "TacoR" under an empty
		/// "Pickup_TacoR" parent.
		/// </summary>
		static void Pickups()
		{
			Pickup_Taco taco = Pickup<Pickup_Taco>("Pickup_Taco", new Vector3(0f, 0f, 8f));
			taco.poof = Prefabs.Load("Effects/Poof");
			Prefabs.Filled(taco);
			Pickup_TacoG goggles = Pickup<Pickup_TacoG>("Pickup_TacoG", new Vector3(-8f, 0f, 8f));
			goggles.poof = Prefabs.Load("Effects/Poof");
			Prefabs.Filled(goggles);
			GameObject red = Prefabs.Part("Pickup_TacoR", null, new Vector3(8f, 0f, 8f));
			GameObject redTaco = Prefabs.Shown("TacoR", red.transform, Vector3.zero);
			Prefabs.Pad(redTaco, 3f);
			Prefabs.Filled(redTaco.AddComponent<Pickup_TacoR>());
			Prefabs.Filled(Pickup<Pickup_WelkUniform>("Pickup_WelkUniform", new Vector3(-8f, 0f, 16f)));
		}

		/// <summary>
		/// Every trap is built on a 4-wide trigger pad. It affects both the player and enemies, and
		/// starts with an empty ResidingColliders list.
		/// </summary>
		static T Trap<T>(string name, Vector3 position) where T : CETrap
		{
			GameObject go = Prefabs.Shown(name, null, position);
			Prefabs.Pad(go, 4f);
			T trap = go.AddComponent<T>();
			trap.AffectsPlayer = true;
			trap.AffectsEnemies = true;
			trap.ResidingColliders = new List<Collider>();
			return trap;
		}

		static Trap_LaserGrid Traps()
		{
			Trap_LaserGrid grid = Trap<Trap_LaserGrid>("Trap_LaserGrid", new Vector3(-8f, 0f, -8f));
			grid.lasers = Prefabs.Shown("Lasers", grid.transform, new Vector3(0f, 1f, 0f));
			grid.IsActive = true;
			grid.Duration = 4f;
			grid.Conductors = new List<Trap_LaserGrid>();
			// Naming CurrentObject keeps it null; otherwise Filled would put a blank object there.
			// The firepit and trap door below do the same.
			Prefabs.Filled(grid, "CurrentObject");

			Trap_Firepit fire = Trap<Trap_Firepit>("Trap_Firepit", new Vector3(8f, 0f, -8f));
			fire.fire = Prefabs.Part("Fire", fire.transform, new Vector3(0f, 0.5f, 0f)).AddComponent<ParticleEmitter>();
			fire.IsActive = true;
			fire.ActivationDelay = 3f;
			Prefabs.Filled(fire, "CurrentObject");

			Trap_TrapDoor pit = Trap<Trap_TrapDoor>("Trap_TrapDoor", new Vector3(16f, 0f, -8f));
			pit.AnimatedAsset = Prefabs.Shown("Ooze", pit.transform, Vector3.zero);
			pit.Bubbles = Prefabs.Part("Bubbles", pit.transform, new Vector3(0f, 0.5f, 0f)).AddComponent<ParticleEmitter>();
			Prefabs.Filled(pit, "CurrentObject");
			return grid;
		}

		/// <summary>
		/// The floor switch's Actors list holds only the actor passed in, here the laser grid. Its
		/// two plane renderers are children of the switch itself.
		/// </summary>
		static void Switch(REActor actor)
		{
			GameObject go = Prefabs.Shown("Switch_LabFloor", null, new Vector3(-16f, 0f, -8f));
			Prefabs.Pad(go, 4f);
			Switch_LabFloor floor = go.AddComponent<Switch_LabFloor>();
			floor.IsActive = true;
			floor.Actors = new List<REActor> { actor };
			floor.TogglePlaneOff = Prefabs.Shown("PlaneOff", go.transform, Vector3.zero).GetComponent<MeshRenderer>();
			floor.TogglePlaneOn = Prefabs.Shown("PlaneOn", go.transform, Vector3.zero).GetComponent<MeshRenderer>();
			Prefabs.Filled(floor);
		}

		static GameObject Character(string name, Vector3 position)
		{
			GameObject go = Prefabs.Shown(name, null, position, typeof(Animation));
			Prefabs.Body(go);
			go.AddComponent<Seeker>();
			return go;
		}

		/// <summary>
		/// The waypoints are appended to RoamingWaypoints, so that list must already exist once the
		/// component is added. With no waypoints, as for the turret, nothing is appended. All
		/// enemies share the same three effect prefabs.
		/// </summary>
		static T Enemy<T>(string name, Vector3 position, params Vector3[] waypoints) where T : CEEnemy
		{
			T enemy = Character(name, position).AddComponent<T>();
			enemy.RoamingWaypoints.AddRange(waypoints);
			enemy.pAlerted = Prefabs.Load("Effects/Alerted");
			enemy.pConfused = Prefabs.Load("Effects/Confused");
			enemy.pAttack = Prefabs.Load("Effects/Attack");
			return enemy;
		}

		static void Enemies()
		{
			// The guard's last waypoint repeats its start point, (44, 1, -6), closing the patrol
			// loop. Target and LastTarget are kept null instead of getting blanks.
			NPC_WelkGuard guard = Enemy<NPC_WelkGuard>("NPC_WelkGuard", new Vector3(44f, 1f, -6f), new Vector3(44f, 1f, 6f), new Vector3(52f, 1f, 0f), new Vector3(44f, 1f, -6f));
			guard.Shadow = Prefabs.Shown("Shadow", guard.transform, Vector3.zero).GetComponent<MeshRenderer>();
			Prefabs.Filled(guard, "Target", "LastTarget");

			mjNPC_WelkGuard mjGuard = Enemy<mjNPC_WelkGuard>("mjNPC_WelkGuard", new Vector3(60f, 1f, -6f), new Vector3(60f, 1f, 6f), new Vector3(68f, 1f, 0f), new Vector3(60f, 1f, -6f));
			mjGuard.Shadow = Prefabs.Shown("Shadow", mjGuard.transform, Vector3.zero).GetComponent<MeshRenderer>();
			Prefabs.Filled(mjGuard, "Target", "LastTarget");

			NPC_WelkScientist scientist = Enemy<NPC_WelkScientist>("NPC_WelkScientist", new Vector3(0f, 1f, 36f), new Vector3(0f, 1f, 28f), new Vector3(0f, 1f, 44f));
			scientist.ViewDistance = 10f;
			scientist.remote = Prefabs.Shown("Remote", scientist.transform, new Vector3(0.5f, 1.5f, 0.5f));
			// The scientist's remote exists with its renderer off, 0.5 to the side and 1.5 up.
			scientist.remote.GetComponent<MeshRenderer>().enabled = false;
			Prefabs.Filled(scientist);

			NPC_Guardamaton robot = Enemy<NPC_Guardamaton>("NPC_Guardamaton", new Vector3(-36f, 1f, 0f), new Vector3(-36f, 1f, 6f), new Vector3(-36f, 1f, -6f));
			robot.ViewDistance = 10f;
			robot.pDeath = Prefabs.Load("Effects/GuardamatonDeath");
			Prefabs.Filled(robot);

			NPC_TCB3 turret = Enemy<NPC_TCB3>("NPC_TCB3", new Vector3(0f, 1f, -36f));
			turret.ViewDistance = 12f;
			turret.LaserBlastPrefab = Prefabs.Load("Effects/LaserBlast");
			turret.Scanner = Prefabs.Shown("Scanner", turret.transform, new Vector3(0f, 3f, 0f));
			// The scanner object serves as both the rotation axis and the renderer source for the
			// turret.
			turret.ScannerAxis = turret.Scanner.transform;
			turret.ScannerRenderer = turret.Scanner.GetComponent<MeshRenderer>();
			Prefabs.Filled(turret);
		}

		static void Critters()
		{
			// Dresses a bare part at (32, 1, 32) with the same setup used for the SpawnCritter
			// prefab.
			Prefabs.EscapingCritter(Prefabs.Part("NPC_EscapingCritter", null, new Vector3(32f, 1f, 32f)));

			GameObject go = Character("NPC_RescuedCritter", new Vector3(-16f, 1f, 0f));
			NPC_RescuedCritter rescued = go.AddComponent<NPC_RescuedCritter>();
			rescued.CachedModel = Prefabs.Part("Model", go.transform, Vector3.zero, typeof(Animation));
			// The renderer is the MeshRenderer that Character added through Shown.
			rescued.CachedCritterRenderer = go.GetComponent<MeshRenderer>();
			rescued.ZapBone = Prefabs.Part("ZapBone", go.transform, new Vector3(0f, 2f, 0f)).transform;
			rescued.pZap = Prefabs.Load("Effects/Zap");
			rescued.SlicedCritterPrefab = Prefabs.Load("Prefabs/SlicedCritter");
			Prefabs.Filled(rescued);

			Spawner spawner = Prefabs.Shown("Spawner", null, new Vector3(-24f, 1f, 24f)).AddComponent<Spawner>();
			spawner.SpawnPrefab = Prefabs.Load("Prefabs/SpawnCritter");
			spawner.ActivationDelay = 1f;
			Prefabs.Filled(spawner);
		}

		static void Butterflies()
		{
			ButterflySpawnerScript spawner = Prefabs.Shown("ButterflySpawner", null, new Vector3(-16f, 0f, 16f)).AddComponent<ButterflySpawnerScript>();
			spawner.SpawnPrefab = Prefabs.Load("Prefabs/Butterfly");
			spawner.MaxButterflies = 3;
			spawner.ActivationDelay = 1f;
			Prefabs.Filled(spawner);
			// The flower patch is only a tagged, rendered object 8 units from the butterfly
			// spawner.
			Prefabs.Shown("FlowerPatch", null, new Vector3(-16f, 0f, 8f)).tag = "FlowerPatch";
		}

		static void Decor()
		{
			xmIdolRotate idol = Prefabs.Shown("Idol", null, new Vector3(8f, 0f, -20f)).AddComponent<xmIdolRotate>();
			idol.thisT = idol.transform;
			xmMajiRandomAnim maji = Prefabs.Shown("Maji", null, new Vector3(16f, 0f, -20f), typeof(Animation)).AddComponent<xmMajiRandomAnim>();
			maji.anim = maji.GetComponent<Animation>();
			xmToCamText sign = Prefabs.Shown("SignText", null, new Vector3(24f, 2f, -20f)).AddComponent<xmToCamText>();
			sign.target = sign.transform;
		}
	}
}

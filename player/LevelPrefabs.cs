// Stand-in for the level prefabs of the Unity build: the in-level dfGUI prefab, the player critters, the NPC and effect prefabs the level code loads, and the parts the level scenes share.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace PlayerHost
{
	public static partial class Prefabs
	{
		/// <summary>
		/// Each call pairs a resource path with a factory; the objects are built only when a
		/// factory is invoked. The paths given to Load further down name entries registered here or
		/// in the menu prefab registration.
		/// </summary>
		static partial void RegisterLevelPrefabs()
		{
			Register("xmGameUI", GameUI);
			Register("Prefabs/Player", () => PlayerCritter("Player"));
			Register("Prefabs/PlayerGH", () => PlayerCritter("PlayerGH"));
			// The escaping-critter setup is applied to a new empty object, and the object is
			// returned rather than the component. The same helper dresses the free-standing
			// critter in the level scenes.
			Register("Prefabs/SpawnCritter", () => EscapingCritter(new GameObject("SpawnCritter")).gameObject);
			Register("Prefabs/MeltingCritter", () => CritterRemains("MeltingCritter"));
			Register("Prefabs/SlicedCritter", () => CritterRemains("SlicedCritter"));
			Register("Prefabs/Butterfly", Butterfly);
			// These four effects are bare objects with no renderer. A foreach variable is a fresh
			// variable on each iteration, so every lambda keeps its own name: "Effects/Smoke"
			// builds an object named "Smoke", not the last name in the list.
			foreach (string name in new[] { "Poof", "Smoke", "Snow", "Transform" })
			{
				Register("Effects/" + name, () => new GameObject(name));
			}
			// Unlike the loop above, these effects get a MeshRenderer whose material is looked up
			// from the object's name, such as "Materials/Alerted".
			foreach (string name in new[] { "Alerted", "Confused", "Gaseous", "TargetPrefab" })
			{
				Register("Effects/" + name, () => Shown(name, null, Vector3.zero));
			}
			Register("Effects/StaticSphere", () => Shown("StaticSphere", null, Vector3.zero, typeof(StaticSphere)));
			Register("Effects/StealthFootprint", () => Shown("StealthFootprint", null, Vector3.zero, typeof(StealthFootprint)));
			Register("Effects/StealthFootprints", StealthPrints);
			Register("Effects/CritterSplat", () => Shown("CritterSplat", null, Vector3.zero, typeof(Animation), typeof(CritterSplatScript)));
			Register("Effects/LaserBlast", LaserBlast);
			// A for-loop variable is shared by all iterations, so the path is built into the
			// body-local name that each lambda captures. This registers "Prologue/ProPrefab1" to
			// "Prologue/ProPrefab3", the three paths the Level124 hook loads.
			for (int i = 1; i <= 3; i++)
			{
				string name = "ProPrefab" + i;
				Register("Prologue/" + name, () => PrologueLayout(name));
			}
			// Registers "Prologue/PRO1" to "Prologue/PRO12", which the Level122 hook writes into
			// its PRO1 to PRO12 fields. The local copy gives each lambda its own name, as in the
			// loop above.
			for (int i = 1; i <= 12; i++)
			{
				string name = "PRO" + i;
				Register("Prologue/" + name, () => PrologueLayout(name));
			}
		}

		/// <summary>
		/// A cast of null gives null, so a path with nothing behind it yields null. An asset that
		/// is not a GameObject throws InvalidCastException.
		/// </summary>
		internal static GameObject Load(string path)
		{
			return (GameObject)Resources.Load(path);
		}

		/// <summary>
		/// A null parent leaves the object at the scene root. The position is set after parenting,
		/// so it is relative to the parent, or is the world position when there is none. Components
		/// are added in the order given, and each type must derive from Component.
		/// </summary>
		internal static GameObject Part(string name, Transform parent, Vector3 localPosition, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent;
			}
			go.transform.localPosition = localPosition;
			foreach (Type t in components)
			{
				go.AddComponent(t);
			}
			return go;
		}

		/// <summary>
		/// The MeshRenderer is added after any listed components. Its material is chosen by the
		/// object's name, so two parts both named "Shadow" share the same material path.
		/// </summary>
		internal static GameObject Shown(string name, Transform parent, Vector3 localPosition, params Type[] components)
		{
			GameObject go = Part(name, parent, localPosition, components);
			Art(go.AddComponent<MeshRenderer>());
			return go;
		}

		/// <summary>
		/// The material path is "Materials/" plus the renderer's GameObject name; for a part named
		/// "Helmet" that is "Materials/Helmet". When nothing is found there, Resources.Load returns
		/// null and the renderer is left with no material.
		/// </summary>
		internal static T Art<T>(T renderer) where T : Renderer
		{
			renderer.sharedMaterial = Resources.Load<Material>("Materials/" + renderer.gameObject.name);
			return renderer;
		}

		internal static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>
		/// Gives a trigger box standing on the ground. Its centre is 1.6 up and its height 3, so it
		/// spans y 0.1 to 3.1. A width of 4 gives a 4 by 3 by 4 box.
		/// </summary>
		internal static BoxCollider Pad(GameObject go, float width)
		{
			return Box(go, new Vector3(0f, 1.6f, 0f), new Vector3(width, 3f, width), true);
		}

		/// <summary>
		/// With centre 1 and height 2 the capsule spans local y 0 to 2, so the object's origin sits
		/// at its feet. The radius is 0.6.
		/// </summary>
		internal static CharacterController Body(GameObject go)
		{
			CharacterController cc = go.AddComponent<CharacterController>();
			cc.center = new Vector3(0f, 1f, 0f);
			cc.height = 2f;
			cc.radius = 0.6f;
			return cc;
		}

		/// <summary>
		/// First every null public inspector field gets a blank. Then each field named in keepNull
		/// is reset to null, and a Component value has its GameObject destroyed at once rather than
		/// at frame end. Other values are only cleared. Fields assigned before this call are never
		/// null, so they keep their values; naming such a field in keepNull would destroy it. A
		/// name that is not a public instance field makes GetField return null and the next line
		/// throw.
		/// </summary>
		internal static T Filled<T>(T component, params string[] keepNull) where T : Component
		{
			Blanks.Fill(component);
			foreach (string fieldName in keepNull)
			{
				FieldInfo field = component.GetType().GetField(fieldName);
				Component blank = field.GetValue(component) as Component;
				if (blank != null)
				{
					UnityEngine.Object.DestroyImmediate(blank.gameObject);
				}
				field.SetValue(component, null);
			}
			return component;
		}

		/// <summary>
		/// Adds everything to the object passed in, so the caller chooses its name and position.
		/// The root's MeshRenderer becomes the cached critter renderer. The melting and sliced
		/// prefabs come from the paths registered above. Filled runs last, so only fields still
		/// null get blanks.
		/// </summary>
		internal static NPC_EscapingCritter EscapingCritter(GameObject go)
		{
			Body(go);
			go.AddComponent<Seeker>();
			go.AddComponent<Animation>();
			MeshRenderer skin = Art(go.AddComponent<MeshRenderer>());
			NPC_EscapingCritter critter = go.AddComponent<NPC_EscapingCritter>();
			critter.CachedModel = Part("Model", go.transform, Vector3.zero, typeof(Animation));
			critter.CachedCritterRenderer = skin;
			critter.MeltingCritterPrefab = Load("Prefabs/MeltingCritter");
			critter.SlicedCritterPrefab = Load("Prefabs/SlicedCritter");
			return Filled(critter);
		}

		/// <summary>
		/// The remains have a child named "helmet" 1.5 up. Because Art uses object names, it looks
		/// up "Materials/helmet" in lowercase, unlike the player's "Helmet".
		/// </summary>
		static GameObject CritterRemains(string name)
		{
			GameObject go = Shown(name, null, Vector3.zero, typeof(Animation));
			Shown("helmet", go.transform, new Vector3(0f, 1.5f, 0f));
			return go;
		}

		/// <summary>
		/// Builds six critter models, Critter0 to Critter5, each scaled by 5. Each model has a Body
		/// and a Crystal SkinnedMeshRenderer, and these fill the materials and crystalMats arrays
		/// at the same index.
		/// </summary>
		static GameObject PlayerCritter(string name)
		{
			GameObject root = new GameObject(name);
			Body(root);
			root.AddComponent<Seeker>();
			root.AddComponent<Animation>();
			Art(root.AddComponent<MeshRenderer>());
			CEPlayer p = root.AddComponent<CEPlayer>();
			p.Speed = 15f;
			p.RunSpeed = 15f;
			p.players = new GameObject[6];
			p.materials = new SkinnedMeshRenderer[6];
			p.crystalMats = new SkinnedMeshRenderer[6];
			for (int i = 0; i < p.players.Length; i++)
			{
				GameObject model = Part("Critter" + i, root.transform, Vector3.zero, typeof(Animation));
				model.transform.localScale = new Vector3(5f, 5f, 5f);
				p.materials[i] = Art(Part("Body", model.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer>());
				p.crystalMats[i] = Art(Part("Crystal", model.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer>());
				// Model 0 starts inactive and models 1 to 5 active. Model 1 is also the current
				// player and supplies the primary renderer, set below.
				model.SetActive(i != 0);
				p.players[i] = model;
			}
			// The winged hat effect sits on model 4 only. Its emitter is on a child of that model,
			// and its owner is the player's root.
			WingedHatParticleScript wings = p.players[4].AddComponent<WingedHatParticleScript>();
			wings.emitter = Part("WingParticles", p.players[4].transform, Vector3.zero).AddComponent<ParticleEmitter>();
			wings.Owner = root.transform;
			p.currentPlayer = p.players[1];
			p.CachedCritterRenderers = new Renderer[p.materials.Length];
			// The array is new and receives the same six renderer references. Replacing an entry
			// in one array later does not change the other.
			Array.Copy(p.materials, p.CachedCritterRenderers, p.materials.Length);
			p.PrimaryCritterRenderer = p.materials[1];
			p.pifengMat = Art(Part("Cape", root.transform, new Vector3(0f, 1f, -0.5f)).AddComponent<SkinnedMeshRenderer>());
			p.Helmet = Shown("Helmet", root.transform, new Vector3(0f, 2.5f, 0f));
			p.HelmetRenderers = new Renderer[] { p.Helmet.GetComponent<MeshRenderer>() };
			p.WelkHat = Shown("WelkHat", root.transform, new Vector3(0f, 2.6f, 0f)).GetComponent<MeshRenderer>();
			// The hat exists with its renderer switched off, so it is hidden until something
			// enables it.
			p.WelkHat.enabled = false;
			p.TriforceBone = Part("TriforceBone", root.transform, new Vector3(0.5f, 2f, 0f)).transform;
			p.ZapBone = Part("ZapBone", root.transform, new Vector3(0f, 2f, 0f)).transform;
			Part("Trailbone", root.transform, new Vector3(0f, 1f, 0f));
			GameObject hand = Part("Hand", root.transform, new Vector3(0f, 1.5f, 1f));
			// Assigning a tag that is not defined in the project's tag list throws in Unity.
			hand.tag = "PlayerHand";
			Box(hand, Vector3.zero, new Vector3(1.5f, 3f, 1.5f), true);
			p.pHulkHit = Load("Effects/HulkHit");
			p.pGaseous = Load("Effects/Gaseous");
			p.pZap = Load("Effects/Zap");
			p.MeltingCritterPrefab = Load("Prefabs/MeltingCritter");
			p.SlicedCritterPrefab = Load("Prefabs/SlicedCritter");
			p.CritterSplatPrefab = Load("Effects/CritterSplat");
			// Runs after every explicit assignment, so blanks go only into CEPlayer fields still
			// left null.
			Filled(p);
			return root;
		}

		/// <summary>
		/// The trigger box is 2 wide and 24 tall, centred on the root, so it reaches from 12 below
		/// to 12 above the butterfly. Only the hit trigger is filled with blanks; the flight
		/// controller keeps whatever its fields default to.
		/// </summary>
		static GameObject Butterfly()
		{
			GameObject root = new GameObject("Butterfly");
			CharacterController cc = root.AddComponent<CharacterController>();
			cc.height = 1f;
			cc.radius = 0.4f;
			ButterflyController flight = root.AddComponent<ButterflyController>();
			flight.AnimatedMesh = Shown("ButterflyMesh", root.transform, Vector3.zero, typeof(Animation));
			Box(root, Vector3.zero, new Vector3(2f, 24f, 2f), true);
			ButterflyHitTrigger hit = root.AddComponent<ButterflyHitTrigger>();
			hit.Owner = root;
			hit.DeathParticle = Load("Effects/ButterflyCatch");
			Filled(hit);
			return root;
		}

		/// <summary>
		/// The footprint spawner has no renderer of its own. It points at the
		/// "Effects/StealthFootprint" prefab, which has one.
		/// </summary>
		static GameObject StealthPrints()
		{
			GameObject root = new GameObject("StealthFootprints");
			root.AddComponent<StealthFootprints>().Footprint = Load("Effects/StealthFootprint");
			return root;
		}

		static GameObject LaserBlast()
		{
			GameObject root = Shown("LaserBlast", null, Vector3.zero);
			LaserBlastIntro blast = root.AddComponent<LaserBlastIntro>();
			blast.CachedTransform = root.transform;
			blast.BlastPrefab = Load("Effects/LaserBlastHit");
			blast.Speed = 40f;
			return root;
		}

		/// <summary>
		/// Lays the prologue completion marker 8 units left of the root on a 3-wide trigger pad.
		/// Its hold-up point is 2 units above it, and one trail dot sits halfway back at x = -4.
		/// </summary>
		static GameObject PrologueLayout(string name)
		{
			GameObject root = new GameObject(name);
			GameObject marker = Shown("TrailMarker", root.transform, new Vector3(-8f, 0f, 0f));
			Pad(marker, 3f);
			TrailMarkerScript trail = marker.AddComponent<TrailMarkerScript>();
			trail.IsPrologueCompletionMarker = true;
			trail.HoldUpTarget = Part("HoldUp", marker.transform, new Vector3(0f, 2f, 0f)).transform;
			trail.GrabParticle = Load("Effects/Grab");
			trail.Children = new List<GameObject> { Shown("TrailDot", root.transform, new Vector3(-4f, 0f, 0f)) };
			Filled(trail);
			return root;
		}

		static T Control<T>(string name, Transform parent) where T : dfControl
		{
			return Part(name, parent, Vector3.zero).AddComponent<T>();
		}

		/// <summary>
		/// A null target adds no LevelUiClick, so the button gets no click forwarding from this
		/// code. "PauseAudio" below is built that way.
		/// </summary>
		static dfButton Button(string name, Transform parent, MonoBehaviour target, string method, string argument)
		{
			dfButton button = Control<dfButton>(name, parent);
			if (target != null)
			{
				LevelUiClick click = button.gameObject.AddComponent<LevelUiClick>();
				click.Target = target;
				click.Method = method;
				click.Argument = argument;
			}
			return button;
		}

		/// <summary>
		/// The panel array has 11 slots. Slot 0 stays null and slots 1 to 10 are built from the
		/// names in pages. The lookups below cast xmGameUI.GameUIType members to indices into this
		/// array, so the order of those names must match the enum's values.
		/// </summary>
		static GameObject GameUI()
		{
			GameObject root = new GameObject("xmGameUI");
			xmGameUI ui = root.AddComponent<xmGameUI>();
			Transform t = root.transform;
			ui.gameUIPanel = new dfPanel[11];
			string[] pages = { null, "StartTitle", "HUD", "PausePage", "HelpPage", "StorePage", "EndPage", "End2Page", "LoadingPage", "LuckyBox1Page", "LuckyBox2Page" };
			for (int i = 1; i < pages.Length; i++)
			{
				ui.gameUIPanel[i] = Control<dfPanel>(pages[i], t);
			}

			Transform title = ui.gameUIPanel[(int)xmGameUI.GameUIType.StartTitle].transform;
			xmStartTabPanel tab = title.gameObject.AddComponent<xmStartTabPanel>();
			tab.startSprite = Control<dfSprite>("StartSprite", title);
			tab.startLabel = Control<dfLabel>("StartLabel", title);
			tab.startTitleName = Control<dfLabel>("StartTitleName", title);
			tab.startTitleBigName = Control<dfLabel>("StartTitleBigName", title);
			// Clicking this forwards to ui.ToPage with "HUD" parsed into that method's enum
			// parameter. See LevelUiClick.
			tab.startTabBtn = Button("StartTabBtn", title, ui, "ToPage", "HUD");

			Transform hud = ui.gameUIPanel[(int)xmGameUI.GameUIType.HUD].transform;
			ui.topPanel = Control<dfPanel>("TopPanel", hud);
			Button("Pause", ui.topPanel.transform, ui, "ToPage", "Pause");
			ui.hatSlider = Part("HatPowerSlider", ui.topPanel.transform, Vector3.zero).AddComponent<xmHatPowerSlider>();
			ui.hatSlider.hatBackSprite = Control<dfSprite>("HatBack", ui.hatSlider.transform);
			ui.hatSlider.hatSprite = Control<dfSprite>("HatSprite", ui.hatSlider.transform);
			ui.buttomPanel = Control<dfPanel>("ButtomPanel", hud);
			// Five slots with slot 0 unused, so counts[k] is the label under button BuyItemk. Each
			// button calls the ui method of the same name with no argument.
			dfLabel[] counts = new dfLabel[5];
			for (int i = 1; i <= 4; i++)
			{
				dfButton item = Button("BuyItem" + i, ui.buttomPanel.transform, ui, "BuyItem" + i, null);
				counts[i] = Control<dfLabel>("Item" + i + "Number", item.transform);
			}
			ui.UIItem1Number = counts[1];
			ui.UIItem2Number = counts[2];
			ui.UIItem3Number = counts[3];
			ui.UIItem4Number = counts[4];

			Transform pause = ui.gameUIPanel[(int)xmGameUI.GameUIType.Pause].transform;
			xmPauseCtrl ctrl = pause.gameObject.AddComponent<xmPauseCtrl>();
			// These two buttons target the pause controller rather than the game UI, and are also
			// stored on it.
			ctrl.joystickBt = Button("Joystick", pause, ctrl, "ClickJoystick", null);
			ctrl.pathfindBt = Button("PathFinding", pause, ctrl, "ClickPathFinding", null);
			Button("Resume", pause, ui, "ToPage", "HUD");
			Button("Help", pause, ui, "ToPage", "Help");
			ui.pauseMusicBt = Button("PauseMusic", pause, ui, "PauseMusic", null);
			ui.pauseAudioBt = Button("PauseAudio", pause, null, null, null);

			Transform help = ui.gameUIPanel[(int)xmGameUI.GameUIType.Help].transform;
			xmHelpMenu helpMenu = help.gameObject.AddComponent<xmHelpMenu>();
			helpMenu.helpSprite = Control<dfSprite>("HelpSprite", help);
			helpMenu.helpLabel = Control<dfLabel>("HelpLabel", help);
			Button("HelpBack", help, ui, "ToPage", "Pause");

			Transform store = ui.gameUIPanel[(int)xmGameUI.GameUIType.Store].transform;
			ui.tabStrip = Control<dfTabstrip>("StoreTabs", store);
			// Adds the same four xmStoreItem entries the menu store page gets.
			MenuKit.StoreItems(store);
			Button("StoreBack", store, ui, "StoreBack", null);

			Transform end = ui.gameUIPanel[(int)xmGameUI.GameUIType.End].transform;
			xmGameEnd gameEnd = end.gameObject.AddComponent<xmGameEnd>();
			gameEnd.anim = Part("EndChest", end, Vector3.zero).AddComponent<Animator>();
			// Slot 0 stays null, so stars[k] is "Stark" for k = 1 to 3.
			gameEnd.stars = new dfSprite[4];
			for (int i = 1; i < gameEnd.stars.Length; i++)
			{
				gameEnd.stars[i] = Control<dfSprite>("Star" + i, end);
			}
			gameEnd.timeLabel = Control<dfLabel>("TimeLabel", end);

			GameObject message = Part("MessageItem", t, Vector3.zero);
			MessageItem messageItem = message.AddComponent<MessageItem>();
			messageItem.panel = Control<dfPanel>("MessagePanel", message.transform);
			Transform box = messageItem.panel.transform;
			messageItem.mTitle = Control<dfLabel>("MessageTitle", box);
			messageItem.mMessage = Control<dfLabel>("MessageText", box);
			// The left and right fields hold click components on two dfButton objects. Each
			// button's caption label is parented under its own button.
			messageItem.left = Control<dfButton>("MessageLeft", box).gameObject.AddComponent<xmMessageItemClick>();
			messageItem.right = Control<dfButton>("MessageRight", box).gameObject.AddComponent<xmMessageItemClick>();
			messageItem.mLeftBtLabel = Control<dfLabel>("MessageLeftLabel", messageItem.left.transform);
			messageItem.mRightBtLabel = Control<dfLabel>("MessageRightLabel", messageItem.right.transform);

			Part("xmCurrentChallange", t, Vector3.zero, typeof(xmCurrentChallange));
			xmGameMessage banner = Part("xmGameMessage", t, Vector3.zero).AddComponent<xmGameMessage>();
			banner.label = Control<dfLabel>("GameMessageLabel", banner.transform);
			// Of the components in this UI, only the banner receives blanks.
			Filled(banner);
			return root;
		}
	}

	/// <summary>
	/// Carries a method name and an optional argument string. On OnClick it calls that method on
	/// Target by reflection.
	/// </summary>
	public class LevelUiClick : MonoBehaviour
	{
		public MonoBehaviour Target;
		public string Method;
		public string Argument;

		void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
		{
			// Takes the first method, public or not, whose name matches and whose parameter count
			// is 0 when Argument is null or 1 otherwise. It invokes that method and stops. The
			// string is parsed into the enum type of that one parameter; a parameter that is not
			// an enum, or a name it lacks, makes Enum.Parse throw. When no method matches, the
			// click does nothing.
			foreach (MethodInfo m in Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name == Method && ps.Length == (Argument == null ? 0 : 1))
				{
					m.Invoke(Target, Argument == null ? null : new object[] { Enum.Parse(ps[0].ParameterType, Argument) });
					return;
				}
			}
		}
	}
}

/*
 * Plays single situations in level scenes to check enemies, traps, pickups and effects. Begin
 * boots a level as a training start under a fixed random seed and dismisses its start title. A
 * test then moves the player, waits with FramesUntil for an event, and compares CritterEscape's
 * session counters with values read beforehand. Several tests call Begin more than once, and these
 * counters carry over between the runs.
 */
using System.Collections.Generic;
using PlayerHost;
using UnityEngine;
using Xunit;

public class LevelObjectTests
{
	/// <summary>
	/// Chapter 0 with training number 1 opens the level on its start title, which StartTabBtn
	/// dismisses. Seed 0 repeats the same random draws on each run, and the critter id picks the
	/// player character.
	/// </summary>
	static void Begin(string level, int critter = 1)
	{
		xmGameData.selectChapterNum = 0;
		xmGameData.selectLevelNum = 2;
		xmGameData.selectPlayerId = critter;
		CritterEscape.ActiveHat = "Basic";
		CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickLoose;
		xmStartTabPanel.trainingNum = 1;
		UnityEngine.Random.seed = 0;
		Play.FirstLaunch(level);
		Player.Run("dfclick StartTabBtn\nframes 5");
	}

	/// <summary>
	/// Same frame count as in LevelJobsTests: distance times 30, divided by speed plus bonus,
	/// rounded.
	/// </summary>
	static void Walk(string key, float units)
	{
		CEPlayer p = CritterEscape.Player;
		Player.Run("hold " + key + " " + (int)System.Math.Round(units * 30f / (p.Speed + p.BonusSpeed)));
	}

	static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	/// <summary>
	/// Objects whose names start with the prefix, used to count spawned clones such as
	/// Butterfly(Clone).
	/// </summary>
	static List<GameObject> Named(string prefix)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in Engine.Objects)
		{
			if (go.name.StartsWith(prefix))
			{
				found.Add(go);
			}
		}
		return found;
	}

	/// <summary>
	/// Returns the number of frames run before the condition held. Because tests assert a result
	/// below the limit, a condition met only on the last allowed frame, or never, fails.
	/// </summary>
	static int FramesUntil(System.Func<bool> condition, int limit)
	{
		int n = 0;
		while (!condition() && n < limit)
		{
			Player.Run("frames 1");
			n++;
		}
		return n;
	}

	[Fact]
	public void C1_GuardPatrolsSpotsAndCatches_DisguiseFoolsIt_RampageKnocksItOut()
	{
		Begin("Level2");
		NPC_WelkGuard guard = Find<NPC_WelkGuard>("NPC_WelkGuard");
		Vector3 post = guard.transform.position;
		int caught = CritterEscape.KOdByWelkGuard;
		// After 20 units right, the guard is more than 2 units from its post (squared distance
		// over 4) and has no target. Sixteen more units let it catch the player within 300 frames.
		Walk("D", 20f);
		Assert.True((guard.transform.position - post).sqrMagnitude > 4f);
		Assert.Null(guard.Target);
		Walk("D", 16f);
		Assert.True(FramesUntil(() => CritterEscape.KOdByWelkGuard > caught, 300) < 300);
		Assert.Same(CritterEscape.Player, guard.Target);
		Assert.Equal(caught + 1, CritterEscape.KOdByWelkGuard);
		Player.Run("frames 5");
		Assert.True(CritterEscape.Player.HasDied);
		Assert.False(CritterEscape.GameplayActive);

		Begin("Level2");
		guard = Find<NPC_WelkGuard>("NPC_WelkGuard");
		caught = CritterEscape.KOdByWelkGuard;
		// Walking 16 up and 8 left disguises the player. Placed at (38, 1, 8), the player draws a
		// salute from the guard but no catch.
		Walk("W", 16f);
		Walk("A", 8f);
		Assert.True(CritterEscape.Player.DisguiseMode);
		CritterEscape.Player.transform.position = new Vector3(38f, 1f, 8f);
		Assert.True(FramesUntil(() => guard.GetComponent<Animation>().IsPlaying("salute"), 150) < 150);
		Assert.Same(CritterEscape.Player, guard.Target);
		Player.Run("frames 30");
		Assert.Equal(caught, CritterEscape.KOdByWelkGuard);
		Assert.False(CritterEscape.Player.HasDied);

		Begin("Level1");
		guard = Find<NPC_WelkGuard>("NPC_WelkGuard");
		// In Level1 the player starts in hulk mode and knocks the guard out. This counts as a
		// guard and as an enemy, and the guard object is destroyed within 60 frames.
		int knockouts = CritterEscape.WelkGuardsKOd;
		int defeated = CritterEscape.EnemiesDefeated;
		Assert.True(CritterEscape.Player.HulkMode);
		Walk("D", 40f);
		Assert.True(FramesUntil(() => guard.HasDied, 150) < 150);
		Assert.Equal(knockouts + 1, CritterEscape.WelkGuardsKOd);
		Assert.Equal(defeated + 1, CritterEscape.EnemiesDefeated);
		Assert.False(CritterEscape.Player.HasDied);
		Player.Run("frames 60");
		Assert.True(guard == null);

		Begin("Level2");
		// The second guard type patrols, and it kills a player placed 4 units in front of it.
		mjNPC_WelkGuard other = Find<mjNPC_WelkGuard>("mjNPC_WelkGuard");
		post = other.transform.position;
		Player.Run("frames 90");
		Assert.True((other.transform.position - post).sqrMagnitude > 4f);
		CritterEscape.Player.transform.position = other.transform.position + other.transform.forward * 4f;
		Assert.True(FramesUntil(() => CritterEscape.Player.HasDied, 300) < 300);
		Assert.Same(CritterEscape.Player, other.Target);
	}

	[Fact]
	public void C2_ScientistSeesThePlayerAndTheAlarmSequenceRunsAndEnds()
	{
		Begin("Level2");
		NPC_WelkScientist scientist = Find<NPC_WelkScientist>("NPC_WelkScientist");
		NPC_Guardamaton robot = Find<NPC_Guardamaton>("NPC_Guardamaton");
		// Walking 27 up lets the scientist see the player. The alarm starts, the remote shows, the
		// overlay reaches alpha 0.15 and the guardamaton gets a target. After 330 more frames the
		// alarm has ended, and it was counted only once.
		int alerted = CritterEscape.ScientistsAlerted;
		Walk("W", 27f);
		Assert.True(FramesUntil(() => CritterEscape.Alarmed, 120) < 120);
		Assert.Equal(alerted + 1, CritterEscape.ScientistsAlerted);
		Assert.True(scientist.remote.GetComponent<MeshRenderer>().enabled);
		Assert.Contains("HUDAtlas_GRAPHIC_AlarmOverlay", Player.Run("frames 10\nscreen"));
		Assert.Equal(0.15f, HUD.Alarm.Alpha);
		Assert.NotNull(robot.Target);
		Player.Run("hold W 330");
		Assert.False(CritterEscape.Alarmed);
		Assert.Equal(0f, HUD.Alarm.Alpha);
		Assert.False(CritterEscape.Player.HasDied);
		Assert.Equal(alerted + 1, CritterEscape.ScientistsAlerted);
	}

	[Fact]
	public void C3_GuardamatonSplatters_TurretTurnsAndFiresOnlyInRange()
	{
		Begin("Level2");
		// Walking 10 up and 36 left meets the guardamaton, which kills the player and spawns a
		// splat playing its default animation.
		int splats = CritterEscape.KOdByGuardamaton;
		Walk("W", 10f);
		Walk("A", 36f);
		Assert.True(FramesUntil(() => CritterEscape.KOdByGuardamaton > splats, 300) < 300);
		Assert.Equal(splats + 1, CritterEscape.KOdByGuardamaton);
		Assert.True(CritterEscape.Player.HasDied);
		Player.Run("frames 2");
		Assert.True(Named("CritterSplat(Clone)")[0].GetComponent<Animation>().IsPlaying("default"));

		Begin("Level2");
		NPC_TCB3 turret = Find<NPC_TCB3>("NPC_TCB3");
		int shots = CritterEscape.KOdByTCB;
		float heading = turret.transform.eulerAngles.y;
		// At 13 units down the turret turns but does not fire. After 12 more units it fires within
		// 31 degrees of the player, spawns a blast and hides its scanner. Twenty frames later the
		// player is dead and the blasts are gone.
		Walk("S", 13f);
		Player.Run("frames 150");
		Assert.NotEqual(heading, turret.transform.eulerAngles.y);
		Assert.Equal(shots, CritterEscape.KOdByTCB);
		Walk("S", 12f);
		Assert.True(FramesUntil(() => CritterEscape.KOdByTCB > shots, 150) < 150);
		Assert.True(Vector3.Angle(turret.transform.forward, CritterEscape.Player.transform.position - turret.transform.position) < 31f);
		Assert.NotEmpty(Named("LaserBlast(Clone)"));
		Assert.False(turret.ScannerRenderer.enabled);
		Player.Run("frames 20");
		Assert.True(CritterEscape.Player.HasDied);
		Assert.Empty(Named("LaserBlast(Clone)"));

		Begin("Level2");
		turret = Find<NPC_TCB3>("NPC_TCB3");
		// With its radar disabled, the turret still fires once the alarm is raised, and its
		// scanner stays hidden.
		turret.RadarDisabled = true;
		turret.ScannerRenderer.enabled = false;
		shots = CritterEscape.KOdByTCB;
		Walk("S", 13f);
		CritterEscape.ActivateAlarm();
		Assert.True(FramesUntil(() => CritterEscape.KOdByTCB > shots, 300) < 300);
		Player.Run("frames 90");
		Assert.False(turret.ScannerRenderer.enabled);
	}

	[Fact]
	public void C4_EscapingCritterRunsToTheFinish_RescuedCritterFollowsThePlayer()
	{
		Begin("Level2");
		Transform finish = GameObject.FindGameObjectWithTag("FinishPoint").transform;
		NPC_EscapingCritter runner = Find<NPC_EscapingCritter>("NPC_EscapingCritter");
		NPC_RescuedCritter follower = Find<NPC_RescuedCritter>("NPC_RescuedCritter");
		// The escaping critter closes on the finish by more than 3 units in 15 frames and is gone
		// after the walk. The rescued critter stays within 5 units of the player.
		float start = (runner.transform.position - finish.position).magnitude;
		Player.Run("frames 15");
		Assert.True((runner.transform.position - finish.position).magnitude < start - 3f);
		Walk("W", 10f);
		Walk("A", 20f);
		Player.Run("frames 40");
		Assert.True(runner == null);
		Assert.True((follower.transform.position - CritterEscape.Player.transform.position).magnitude < 5f);
		Assert.Equal(1, CritterEscape.RescuedCritters);
	}

	[Fact]
	public void C5_FirePitCyclesAndBurns_LaserGridSlices_TrapDoorOpensAndMelts()
	{
		Begin("Level2");
		Trap_Firepit fire = Find<Trap_Firepit>("Trap_Firepit");
		int burned = CritterEscape.KOdByFirePit;
		int traps = CritterEscape.KOdByTraps;
		// After 90 frames the fire pit is off when the player arrives. It then lights within 120
		// frames and burns the player.
		Player.Run("frames 90");
		Walk("D", 8f);
		Walk("S", 8f);
		Assert.False(fire.IsActive);
		Assert.False(CritterEscape.Player.HasDied);
		Assert.True(FramesUntil(() => CritterEscape.Player.HasDied, 120) < 120);
		Assert.True(fire.IsActive);
		Assert.Equal(burned + 1, CritterEscape.KOdByFirePit);
		Assert.True(CritterEscape.Player.HasDied);

		Begin("Level2");
		int sliced = CritterEscape.KOdByLaserGrid;
		Walk("S", 8f);
		Walk("A", 8f);
		Player.Run("frames 5");
		Assert.Equal(sliced + 1, CritterEscape.KOdByLaserGrid);
		Assert.True(CritterEscape.Player.HasDied);

		Begin("Level2");
		Trap_TrapDoor pit = Find<Trap_TrapDoor>("Trap_TrapDoor");
		int melted = CritterEscape.KOdByOozePit;
		// The trap door opens 40 frames after the player arrives. The trap counter, read in the
		// first run, has grown by 3 over all three runs.
		Walk("D", 16f);
		Walk("S", 8f);
		Assert.False(pit.IsOpen);
		Player.Run("frames 40");
		Assert.True(pit.IsOpen);
		Assert.True(pit.Bubbles.emit);
		Assert.Equal(melted + 1, CritterEscape.KOdByOozePit);
		Assert.Equal(traps + 3, CritterEscape.KOdByTraps);
		Assert.True(CritterEscape.Player.HasDied);
	}

	[Fact]
	public void C6_SwitchTurnsItsLaserGridOffAndOnAndCountsOnce()
	{
		Begin("Level2");
		Trap_LaserGrid grid = Find<Trap_LaserGrid>("Trap_LaserGrid");
		int hits = CritterEscape.SwitchesHit;
		Assert.True(grid.IsActive);
		// Stepping on the switch turns the grid off, hides its lasers and shows PlaneOn. After
		// stepping off and back, the grid is on again and the switch has still been counted once.
		Walk("A", 16f);
		Walk("S", 8f);
		Player.Run("frames 5");
		Assert.False(grid.IsActive);
		Assert.False(grid.lasers.GetComponent<MeshRenderer>().enabled);
		Assert.True(Find<MeshRenderer>("PlaneOn").enabled);
		Assert.Equal(hits + 1, CritterEscape.SwitchesHit);
		Walk("D", 8f);
		Player.Run("frames 5");
		Walk("A", 8f);
		Player.Run("frames 5");
		Assert.False(CritterEscape.Player.HasDied);
		Assert.True(grid.IsActive);
		Assert.True(grid.lasers.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(hits + 1, CritterEscape.SwitchesHit);
	}

	[Fact]
	public void C7_TacosUniformAndTrailMarkerAreCollected()
	{
		Begin("Level2");
		int earned = CritterEscape.PlayerCrystalsEarned;
		int crystals = int.Parse(xmGameData.currentCrystal);
		// A taco adds a crystal to the session and to the saved total, and marks CL2C1 as
		// collected.
		Walk("W", 8f);
		Player.Run("frames 2");
		Assert.Equal(earned + 1, CritterEscape.PlayerCrystalsEarned);
		Assert.Equal(crystals + 1, int.Parse(xmGameData.currentCrystal));
		Assert.Equal(1, PlayerPrefs.GetInt("CL2C1"));
		Walk("D", 8f);
		Player.Run("frames 20");
		Assert.Equal(earned + 2, CritterEscape.PlayerCrystalsEarned);
		Assert.Null(GameObject.Find("Pickup_TacoR"));

		// After a reboot that keeps prefs, the collected taco gives nothing. The goggles taco
		// stays hidden until CrystalGogglesActivated, and its key is built from the current level.
		Player.Boot("Level2", false);
		Player.Run("dfclick StartTabBtn\nframes 5");
		earned = CritterEscape.PlayerCrystalsEarned;
		crystals = int.Parse(xmGameData.currentCrystal);
		Walk("W", 8f);
		Player.Run("frames 2");
		Assert.Equal(earned, CritterEscape.PlayerCrystalsEarned);
		Assert.Equal(crystals, int.Parse(xmGameData.currentCrystal));
		Pickup_TacoG goggles = Find<Pickup_TacoG>("Pickup_TacoG");
		Assert.False(goggles.GetComponent<MeshRenderer>().enabled);
		Pickup_TacoG.CrystalGogglesActivated();
		Walk("A", 8f);
		Player.Run("frames 20");
		Assert.Equal(earned + 1, CritterEscape.PlayerCrystalsEarned);
		Assert.Equal(1, PlayerPrefs.GetInt("PL" + CritterEscape.CurrentLevel + "C1"));
		Assert.True(goggles == null);

		// The uniform disguises the player and shows the hat sprite, which is 0.4 to 0.7 full
		// after 90 frames. Both are gone 150 frames later.
		int pickups = CritterEscape.PickupsCollected;
		dfSprite hat = Find<dfSprite>("HatSprite");
		Walk("W", 8f);
		Player.Run("frames 2");
		Assert.True(CritterEscape.Player.DisguiseMode);
		Assert.Equal(pickups + 1, CritterEscape.PickupsCollected);
		Assert.True(hat.IsVisible);
		Player.Run("frames 90");
		Assert.InRange(hat.FillAmount, 0.4f, 0.7f);
		Player.Run("frames 150");
		Assert.False(CritterEscape.Player.DisguiseMode);
		Assert.False(hat.IsVisible);

		// In the prologue the trail marker saves CLP1, adds a crystal and ends play. The training
		// number and the prologue level then advance, and trainingNum is restored because it is
		// shared static state.
		CritterEscape.CurrentPrologueLevel = 1;
		Begin("Level124");
		int training = xmStartTabPanel.trainingNum;
		crystals = int.Parse(xmGameData.currentCrystal);
		Walk("A", 8f);
		Player.Run("frames 5");
		Assert.Equal(1, PlayerPrefs.GetInt("CLP1"));
		Assert.Equal(crystals + 1, int.Parse(xmGameData.currentCrystal));
		Assert.Null(GameObject.Find("TrailDot"));
		Assert.True(CritterEscape.GameplayEnded);
		Player.Run("frames 100");
		Assert.Equal(training + 1, PlayerPrefs.GetInt("TrainingNum"));
		Assert.Equal(2, CritterEscape.CurrentPrologueLevel);
		xmStartTabPanel.trainingNum = training;
	}

	[Fact]
	public void C8_ButterfliesSpawnFleeAndAreCaughtByTheHand()
	{
		Begin("Level2");
		int caught = CritterEscape.ButterfliesCollected;
		// The spawner keeps three butterflies between heights 0 and 7. The one nearest the player
		// flees beyond 3.2 units, is caught, and is replaced within 40 frames.
		Player.Run("frames 300");
		List<GameObject> flock = Named("Butterfly(Clone)");
		Assert.Equal(3, flock.Count);
		foreach (GameObject b in flock)
		{
			Assert.InRange(b.transform.position.y, 0f, 7f);
		}
		GameObject near = flock[0];
		Vector3 before = near.transform.position;
		CritterEscape.Player.transform.position = before + new Vector3(3f, 0.6f, 0f);
		Player.Run("frames 10");
		Assert.True((near.transform.position - CritterEscape.Player.transform.position).magnitude > 3.2f);
		Walk("A", 7f);
		Player.Run("frames 2");
		Assert.Equal(caught + 1, CritterEscape.ButterfliesCollected);
		Assert.True(near == null);
		Player.Run("frames 40");
		Assert.Equal(3, Named("Butterfly(Clone)").Count);
	}

	[Fact]
	public void C9_SpawnerSpawnsTwoCrittersNearThePlayer_DecorMoves()
	{
		Begin("Level2");
		// Two spawned critters appear within 70 frames, and there are still at most two 60 frames
		// later.
		Player.Run("frames 70");
		Assert.Equal(2, Named("SpawnCritter(Clone)").Count);
		Player.Run("frames 60");
		Assert.True(Named("SpawnCritter(Clone)").Count <= 2);

		// Maji plays a grab animation, the sign faces the way the game camera does, and the idol
		// turns only after CanRotate. The sphere effect spins and then destroys itself.
		Assert.True(Find<Animation>("Maji").IsPlaying("grab_1") || Find<Animation>("Maji").IsPlaying("grab_2") || Find<Animation>("Maji").IsPlaying("grab_3"));
		Transform cam = GameObject.Find("_GameCam").transform;
		Assert.True((Find<Transform>("SignText").forward - cam.forward).magnitude < 0.001f);
		xmIdolRotate idol = Find<xmIdolRotate>("Idol");
		Quaternion still = idol.transform.rotation;
		Player.Run("frames 10");
		Assert.Equal(still, idol.transform.rotation);
		idol.CanRotate();
		Player.Run("frames 10");
		Assert.NotEqual(still, idol.transform.rotation);

		GameObject sphere = (GameObject)Object.Instantiate(Resources.Load("Effects/StaticSphere"));
		float spin = sphere.transform.eulerAngles.y;
		Player.Run("frames 3");
		Assert.NotEqual(spin, sphere.transform.eulerAngles.y);
		Player.Run("frames 30");
		Assert.True(sphere == null);

		// Item 2 gives stealth, and its footprints number at most 6 after 20 frames. Reaching the
		// exit adds MoveObjectForward, which carries the player more than 15 units in 30 frames.
		xmGameData.gameItem2Num = 1;
		xmGameData.selectChapterNum = 1;
		Player.Run("load Level2\nframes 7\ndfclick BuyItem2");
		Walk("W", 2f);
		Assert.True(CritterEscape.Player.StealthMode);
		Assert.NotEmpty(Named("StealthFootprint(Clone)"));
		Player.Run("frames 20");
		Assert.True(Named("StealthFootprint(Clone)").Count <= 6);

		Walk("D", 16f);
		Walk("W", 14f);
		Vector3 leaving = CritterEscape.Player.transform.position;
		Assert.NotNull(CritterEscape.Player.GetComponent<MoveObjectForward>());
		Player.Run("frames 30");
		Assert.True((CritterEscape.Player.transform.position - leaving).magnitude > 15f);

		// The winged hat of critter 4 emits while walking and stops within 10 frames of standing
		// still.
		Begin("Level2", 4);
		WingedHatParticleScript wings = Find<WingedHatParticleScript>("Critter4");
		Walk("D", 3f);
		Assert.True(wings.emitter.emit);
		Player.Run("frames 10");
		Assert.False(wings.emitter.emit);
	}

	[Fact]
	public void ReloadingALevelBuildsAFreshActorRegistry()
	{
		// After reloading the scene, the registry holds no destroyed units and lists the current
		// player in Team1.
		Begin("Level2");
		Player.Run("load Level2\nframes 2\ndfclick StartTabBtn\nframes 5");
		REGame registry = REGame.GetGameInstanceObject();
		Assert.True(registry != null);
		foreach (REUnit unit in registry.GetAllUnits())
		{
			Assert.True(unit != null);
		}
		Assert.Contains<REUnit>(CritterEscape.Player, registry.GetAllUnits("Team1"));
	}

	[Fact]
	public void TrapsKillTheEnemiesTheyCount_TurretIsSpared_MeltedScientistCountsAsKnockedOut()
	{
		Begin("Level2");
		NPC_Guardamaton robot = Find<NPC_Guardamaton>("NPC_Guardamaton");
		NPC_WelkGuard guard = Find<NPC_WelkGuard>("NPC_WelkGuard");
		NPC_TCB3 turret = Find<NPC_TCB3>("NPC_TCB3");
		int trapKills = CritterEscape.KOdEnemiesWithTraps;
		// Moved onto the traps, the guardamaton and the guard die, count as trap kills and are
		// then destroyed. The turret survives and is moved off the fire pit.
		robot.transform.position = Find<Transform>("Trap_Firepit").position + Vector3.up;
		turret.transform.position = Find<Transform>("Trap_Firepit").position + Vector3.up;
		guard.transform.position = Find<Transform>("Trap_LaserGrid").position + Vector3.up;
		Player.Run("frames 3");
		Assert.True(robot.HasDied);
		Assert.True(guard.HasDied);
		Assert.False(turret.HasDied);
		Assert.Equal(trapKills + 2, CritterEscape.KOdEnemiesWithTraps);
		Player.Run("frames 70");
		Assert.True(robot == null);
		Assert.True(guard == null);
		Assert.True(turret != null);
		turret.transform.position = new Vector3(0f, 1f, -36f);

		NPC_WelkScientist scientist = Find<NPC_WelkScientist>("NPC_WelkScientist");
		Trap_TrapDoor pit = Find<Trap_TrapDoor>("Trap_TrapDoor");
		// Stepping back 4 units opens the trap door without killing the player. A scientist
		// dropped in counts as knocked out, not as alerted, and as the third trap kill.
		Walk("D", 16f);
		Walk("S", 8f);
		Walk("W", 4f);
		Player.Run("frames 40");
		Assert.True(pit.IsOpen);
		Assert.False(CritterEscape.Player.HasDied);
		int knockedOut = CritterEscape.ScientistsKOd;
		int alerted = CritterEscape.ScientistsAlerted;
		scientist.transform.position = pit.transform.position + Vector3.up;
		Player.Run("frames 3");
		Assert.True(scientist.HasDied);
		Assert.Equal(knockedOut + 1, CritterEscape.ScientistsKOd);
		Assert.Equal(alerted, CritterEscape.ScientistsAlerted);
		Assert.Equal(trapKills + 3, CritterEscape.KOdEnemiesWithTraps);
	}

	[Fact]
	public void GuardBlowAtATargetDestroyedDuringTheSwingLeavesNoHitEffect()
	{
		Begin("Level2");
		NPC_WelkGuard guard = Find<NPC_WelkGuard>("NPC_WelkGuard");
		NPC_RescuedCritter critter = Find<NPC_RescuedCritter>("NPC_RescuedCritter");
		int sacrificed = CritterEscape.CrittersSacrificed;
		// A stunned critter in front of the guard is killed and its object destroyed. It is
		// counted as sacrificed once, no attack effect spawns and no exception is printed.
		critter.Stun(5f);
		critter.transform.position = guard.transform.position + guard.transform.forward * 3f;
		Assert.True(FramesUntil(() => critter.HasDied, 60) < 60);
		Object.Destroy(critter.gameObject);
		string printed = Player.Run("frames 15");
		Assert.Equal(sacrificed + 1, CritterEscape.CrittersSacrificed);
		Assert.Empty(Named("Attack(Clone)"));
		Assert.DoesNotContain("Exception", printed);
	}
}

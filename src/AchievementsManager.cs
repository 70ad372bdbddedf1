/*
 * Turns gameplay counters into achievement unlocks and progress reports, sending them in delayed
 * batches. Callers report the latest count for a named counter through CheckForAchievement, which
 * stores it in a shared static map and creates a manager object if none exists. Five seconds after
 * that object starts, one batch compares every stored count with its thresholds, records each
 * unlock as a PlayerPrefs flag, checks the all-round final flag, clears the map and destroys the
 * object. Reports that arrive after that point cause a new object to be created, which schedules
 * the next batch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
	/// <summary>
	/// The live manager, if any. It is compared with null rather than tested for existence, so an
	/// object destroyed at the end of a batch counts as missing and is replaced on the next report.
	/// </summary>
	public static AchievementsManager instance;

	/// <summary>
	/// Maps each counter key to the most recent value reported since the last batch. Because it is
	/// static, it is not lost when the manager object is destroyed.
	/// </summary>
	public static Dictionary<string, int> AchievementUpdateList = new Dictionary<string, int>();

	/// <summary>
	/// Stores a running total, not an increment. Reporting "CagesOpened" with 40 and then with 42
	/// leaves 42, not 82, and only 42 is judged by the next batch.
	/// </summary>
	public static void CheckForAchievement(string type, int val)
	{
		// Creates the manager first, because its Start method is what schedules the batch that
		// will read this entry.
		AchievementsManagerSingleton();
		if (AchievementUpdateList.ContainsKey(type))
		{
			AchievementUpdateList[type] = val;
		}
		else
		{
			AchievementUpdateList.Add(type, val);
		}
	}

	/// <summary>
	/// Runs once for each stored key. Each case checks its threshold against a PlayerPrefs flag, so
	/// an unlock is posted at most once per saved prefs. Below the threshold it reports progress as
	/// value divided by threshold instead.
	/// </summary>
	public static void BatchUpdateAchievements()
	{
		// The loop only reads the map. Removing entries waits for the Clear call after the loop,
		// because changing a Dictionary while it is being enumerated throws an exception.
		foreach (KeyValuePair<string, int> achievementUpdate in AchievementUpdateList)
		{
			string key = achievementUpdate.Key;
			int value = achievementUpdate.Value;
			switch (key)
			{
			// Keys with two tiers check each tier on its own. A value of 120 passes the first
			// tier, so no progress is posted for it, and it posts 120/500 = 0.24 toward the second
			// tier.
			case "WelkGuardsKOd":
				// The flag is written before posting, so a later batch with the same or a higher
				// value skips the unlock even though the count still meets the threshold.
				if (value >= 50 && PlayerPrefs.GetInt("AC6") == 0)
				{
					PlayerPrefs.SetInt("AC6", 1);
					PostAchievement("2836138755", true, "On Guard Completed", true);
				}
				// The progress branch uses the exact complement of the unlock test. A value of 49
				// reports 0.98, while 50 reports no progress and only unlocks if the flag is still
				// 0.
				if (value < 50)
				{
					PostAchievementProgress("2836138755", (float)value / 50f, value + " of 50 Welk Guards KO'd");
				}
				// If a count jumps from under 50 to 500 or more between batches, both tiers unlock
				// in this same pass.
				if (value >= 500 && PlayerPrefs.GetInt("AC7") == 0)
				{
					PlayerPrefs.SetInt("AC7", 1);
					PostAchievement("2836229007", true, "Welk Schmelk Completed", true);
				}
				if (value < 500)
				{
					PostAchievementProgress("2836229007", (float)value / 500f, value + " of 500 Welk Guards KO'd");
				}
				break;
			case "KOdByWelkGuard":
				if (value >= 50 && PlayerPrefs.GetInt("AC8") == 0)
				{
					PlayerPrefs.SetInt("AC8", 1);
					PostAchievement("2836204127", true, "Maroon Crush Completed", true);
				}
				if (value < 50)
				{
					PostAchievementProgress("2836204127", (float)value / 50f, value + " of 50 times KO'd by Welk Guards");
				}
				if (value >= 500 && PlayerPrefs.GetInt("AC9") == 0)
				{
					PlayerPrefs.SetInt("AC9", 1);
					PostAchievement("2836203365", true, "Batons of Fun Completed", true);
				}
				if (value < 500)
				{
					PostAchievementProgress("2836203365", (float)value / 500f, value + " of 500 times KO'd by Welk Guards");
				}
				break;
			case "ScientistsAlerted":
				if (value >= 100 && PlayerPrefs.GetInt("AC10") == 0)
				{
					PlayerPrefs.SetInt("AC10", 1);
					PostAchievement("2835997645", true, "Freak Out! Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2835997645", (float)value / 100f, value + " of 100 Scientists Alerted");
				}
				break;
			case "ScientistsKOd":
				if (value >= 100 && PlayerPrefs.GetInt("AC11") == 0)
				{
					PlayerPrefs.SetInt("AC11", 1);
					PostAchievement("2836235012", true, "Slip and Fall Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836235012", (float)value / 100f, value + " of 100 Scientists KO'd");
				}
				break;
			case "CagesOpened":
				if (value >= 100 && PlayerPrefs.GetInt("AC12") == 0)
				{
					PlayerPrefs.SetInt("AC12", 1);
					PostAchievement("2836153492", true, "Mucksmith", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836153492", (float)value / 100f, value + " of 100 cages opened");
				}
				break;
			case "CrittersSacrificed":
				if (value >= 100 && PlayerPrefs.GetInt("AC13") == 0)
				{
					PlayerPrefs.SetInt("AC13", 1);
					PostAchievement("2836230153", true, "Muck Martyrs Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836230153", (float)value / 100f, value + " of 100 rescue critters sacrificed");
				}
				break;
			case "CrittersRescued":
				if (value >= 100 && PlayerPrefs.GetInt("AC14") == 0)
				{
					PlayerPrefs.SetInt("AC14", 1);
					PostAchievement("2836132309", true, "Mighty Muck Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836132309", (float)value / 100f, value + " of 100 critters rescued");
				}
				break;
			case "KOdByOozePit":
				if (value >= 50 && PlayerPrefs.GetInt("AC15") == 0)
				{
					PlayerPrefs.SetInt("AC15", 1);
					PostAchievement("2836218183", true, "Dunk-a-Muck Completed", true);
				}
				if (value < 50)
				{
					PostAchievementProgress("2836218183", (float)value / 50f, value + " of 50 descents into Ooze Pits");
				}
				break;
			case "KOdByTCB":
				if (value >= 200 && PlayerPrefs.GetInt("AC16") == 0)
				{
					PlayerPrefs.SetInt("AC16", 1);
					PostAchievement("2836052609", true, "Muck Detected Completed", true);
				}
				if (value < 200)
				{
					PostAchievementProgress("2836052609", (float)value / 200f, value + " of 200 zaps by TCB");
				}
				break;
			case "KOdByFirePit":
				if (value >= 50 && PlayerPrefs.GetInt("AC17") == 0)
				{
					PlayerPrefs.SetInt("AC17", 1);
					PostAchievement("2836236430", true, "Crispy Critter Completed", true);
				}
				if (value < 50)
				{
					PostAchievementProgress("2836236430", (float)value / 50f, value + " of 50 burns by Fire Pit");
				}
				break;
			case "GuardamatonsKOd":
				if (value >= 30 && PlayerPrefs.GetInt("AC18") == 0)
				{
					PlayerPrefs.SetInt("AC18", 1);
					PostAchievement("2836291024", true, "Hunks of Junk Completed", true);
				}
				if (value < 30)
				{
					PostAchievementProgress("2836291024", (float)value / 30f, value + " of 30 Guardamaton KOs");
				}
				if (value >= 300 && PlayerPrefs.GetInt("AC19") == 0)
				{
					PlayerPrefs.SetInt("AC19", 1);
					PostAchievement("2836224624", true, "Robot Wrecker Completed", true);
				}
				if (value < 300)
				{
					PostAchievementProgress("2836224624", (float)value / 300f, value + " of 300 Guardamaton KOs");
				}
				break;
			case "KOdByGuardamaton":
				if (value >= 30 && PlayerPrefs.GetInt("AC20") == 0)
				{
					PlayerPrefs.SetInt("AC20", 1);
					PostAchievement("2836057670", true, "Hammer Time Completed", true);
				}
				if (value < 30)
				{
					PostAchievementProgress("2836057670", (float)value / 30f, value + " of 30 KOs by Guardamaton");
				}
				if (value >= 300 && PlayerPrefs.GetInt("AC21") == 0)
				{
					PlayerPrefs.SetInt("AC21", 1);
					PostAchievement("2836283209", true, "Smashed Muck Completed", true);
				}
				if (value < 300)
				{
					PostAchievementProgress("2836283209", (float)value / 300f, value + " of 300 KOs by Guardamaton");
				}
				break;
			case "KOdByLaserGrid":
				if (value >= 100 && PlayerPrefs.GetInt("AC22") == 0)
				{
					PlayerPrefs.SetInt("AC22", 1);
					PostAchievement("2836162472", true, "Laser Tagged Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836162472", (float)value / 100f, value + " of 100 shocks by Laser Grid");
				}
				break;
			case "RampagePickupsCollected":
				if (value >= 250 && PlayerPrefs.GetInt("AC23") == 0)
				{
					PlayerPrefs.SetInt("AC23", 1);
					PostAchievement("2836274346", true, "Easy Being Green Completed", true);
				}
				if (value < 250)
				{
					PostAchievementProgress("2836274346", (float)value / 250f, value + " of 250 Rampage pickups collected");
				}
				break;
			case "GhostPickupsCollected":
				if (value >= 200 && PlayerPrefs.GetInt("AC24") == 0)
				{
					PlayerPrefs.SetInt("AC24", 1);
					PostAchievement("2836266386", true, "Invisible Hand Completed", true);
				}
				if (value < 200)
				{
					PostAchievementProgress("2836266386", (float)value / 200f, value + " of 200 Ghost pickups collected");
				}
				break;
			// Flag numbers do not follow case order (AC27 here, AC25 and AC26 below). Each case
			// must keep its own key, because a shared key would let one unlock block the other.
			case "WelkHatPickupsCollected":
				if (value >= 100 && PlayerPrefs.GetInt("AC27") == 0)
				{
					PlayerPrefs.SetInt("AC27", 1);
					PostAchievement("2836276879", true, "Sharp Dressed Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836276879", (float)value / 100f, value + " of 100 Welk Uniforms collected");
				}
				break;
			case "FlashPickupsCollected":
				if (value >= 150 && PlayerPrefs.GetInt("AC25") == 0)
				{
					PlayerPrefs.SetInt("AC25", 1);
					PostAchievement("2836211751", true, "Super-Charged Completed", true);
				}
				if (value < 150)
				{
					PostAchievementProgress("2836211751", (float)value / 150f, value + " of 150 Flash pickups collected");
				}
				break;
			case "GaseousPickupsCollected":
				if (value >= 100 && PlayerPrefs.GetInt("AC26") == 0)
				{
					PlayerPrefs.SetInt("AC26", 1);
					PostAchievement("2836221705", true, "Too Many Tacos Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836221705", (float)value / 100f, value + " of 100 Gaseous pickups collected");
				}
				break;
			case "TotalPickupsCollected":
				if (value >= 1500 && PlayerPrefs.GetInt("AC28") == 0)
				{
					PlayerPrefs.SetInt("AC28", 1);
					PostAchievement("2836354023", true, "Deep Pockets Completed", true);
				}
				if (value < 1500)
				{
					PostAchievementProgress("2836354023", (float)value / 1500f, value + " of 1500 total pickups collected");
				}
				break;
			case "AlarmsCanceledByPickups":
				if (value >= 25 && PlayerPrefs.GetInt("AC29") == 0)
				{
					PlayerPrefs.SetInt("AC29", 1);
					PostAchievement("2836255917", true, "Sound Off Completed", true);
				}
				if (value < 25)
				{
					PostAchievementProgress("2836255917", (float)value / 25f, value + " of 25 alarms silenced by pickup");
				}
				break;
			case "EscapeAlertedGuardByPickup":
				if (value >= 10 && PlayerPrefs.GetInt("AC30") == 0)
				{
					PlayerPrefs.SetInt("AC30", 1);
					PostAchievement("2836290880", true, "Close Call Completed", true);
				}
				if (value < 10)
				{
					PostAchievementProgress("2836290880", (float)value / 10f, value + " of 10 escapes using pickup");
				}
				break;
			case "SwitchesHit":
				if (value >= 100 && PlayerPrefs.GetInt("AC31") == 0)
				{
					PlayerPrefs.SetInt("AC31", 1);
					PostAchievement("2836305402", true, "Button Masher Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836305402", (float)value / 100f, value + " of 100 switches hit");
				}
				break;
			case "KOdEnemiesWithTraps":
				if (value >= 100 && PlayerPrefs.GetInt("AC32") == 0)
				{
					PlayerPrefs.SetInt("AC32", 1);
					PostAchievement("2836356157", true, "Twinkle Toes Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836356157", (float)value / 100f, value + " of 100 enemy KOs by trap");
				}
				break;
			case "KOdByTraps":
				if (value >= 250 && PlayerPrefs.GetInt("AC33") == 0)
				{
					PlayerPrefs.SetInt("AC33", 1);
					PostAchievement("2836170519", true, "Reckless Completed", true);
				}
				if (value < 250)
				{
					PostAchievementProgress("2836170519", (float)value / 250f, value + " of 250 critter KOs by trap");
				}
				break;
			case "TotalButterfliesCollected":
				if (value >= 100 && PlayerPrefs.GetInt("AC35") == 0)
				{
					PlayerPrefs.SetInt("AC35", 1);
					PostAchievement("2836287564", true, "Flutter By Completed", true);
				}
				if (value < 100)
				{
					PostAchievementProgress("2836287564", (float)value / 100f, value + " of 100 butterflies caught");
				}
				break;
			case "LevelsReplayed":
				if (value >= 50 && PlayerPrefs.GetInt("AC34") == 0)
				{
					PlayerPrefs.SetInt("AC34", 1);
					PostAchievement("2839944102", true, "Deja Vu Completed", true);
				}
				if (value < 50)
				{
					PostAchievementProgress("2839944102", (float)value / 50f, value + " of 50 levels finished and replayed");
				}
				break;
			// Keys without a case are only logged. Their values are still cleared with the rest at
			// the end of the batch.
			default:
				Debug.Log("Logging Unknown Achievement: " + key);
				break;
			}
		}
		// Runs after every case so that flags set in this batch are already in place. It reads the
		// game's own counters rather than this map.
		CheckForFinalAchievement();
		AchievementUpdateList.Clear();
	}

	/// <summary>
	/// Sets the final flag AC36 once every counter has reached its highest tier. After that, later
	/// calls return at once.
	/// </summary>
	public static void CheckForFinalAchievement()
	{
		if (PlayerPrefs.GetInt("AC36") != 0)
		{
			return;
		}
		// Uses the higher tier wherever a counter has two, for example 500 Welk Guard KOs rather
		// than 50.
		bool butterfliesDone = CritterEscape.TotalButterfliesCollected >= 100;
		bool totalPickupsDone = CritterEscape.TotalPickupsCollected >= 1500;
		bool welkGuardsKOdDone = CritterEscape.WelkGuardsKOd >= 500;
		bool kosByWelkGuardDone = CritterEscape.KOdByWelkGuard >= 500;
		bool scientistsAlertedDone = CritterEscape.ScientistsAlerted >= 100;
		bool scientistsKOdDone = CritterEscape.ScientistsKOd >= 100;
		bool cagesOpenedDone = CritterEscape.CagesOpened >= 100;
		bool crittersSacrificedDone = CritterEscape.CrittersSacrificed >= 100;
		bool crittersRescuedDone = CritterEscape.CrittersRescued >= 100;
		bool oozePitKOsDone = CritterEscape.KOdByOozePit >= 50;
		bool tcbKOsDone = CritterEscape.KOdByTCB >= 200;
		bool firePitKOsDone = CritterEscape.KOdByFirePit >= 50;
		bool guardamatonsKOdDone = CritterEscape.GuardamatonsKOd >= 300;
		bool kosByGuardamatonDone = CritterEscape.KOdByGuardamaton >= 300;
		bool laserGridKOsDone = CritterEscape.KOdByLaserGrid >= 100;
		bool rampagePickupsDone = CritterEscape.RampagePickupsCollected >= 250;
		bool ghostPickupsDone = CritterEscape.GhostPickupsCollected >= 200;
		bool welkHatPickupsDone = CritterEscape.WelkHatPickupsCollected >= 100;
		bool flashPickupsDone = CritterEscape.FlashPickupsCollected >= 150;
		bool gaseousPickupsDone = CritterEscape.GaseousPickupsCollected >= 100;
		bool alarmsCanceledDone = CritterEscape.AlarmsCanceledByPickups >= 25;
		bool pickupEscapesDone = CritterEscape.EscapeAlertedGuardByPickup >= 10;
		bool switchesHitDone = CritterEscape.SwitchesHit >= 100;
		bool trapEnemyKOsDone = CritterEscape.KOdEnemiesWithTraps >= 100;
		bool trapCritterKOsDone = CritterEscape.KOdByTraps >= 250;
		bool levelsReplayedDone = CritterEscape.LevelsReplayed >= 50;
		// Besides all the counter thresholds, the count returned by GetAchievementCount must equal
		// 324 exactly. Any other count, higher or lower, keeps the flag unset.
		if (butterfliesDone && totalPickupsDone && welkGuardsKOdDone && kosByWelkGuardDone && scientistsAlertedDone && scientistsKOdDone && cagesOpenedDone && crittersSacrificedDone && crittersRescuedDone && oozePitKOsDone && tcbKOsDone && firePitKOsDone && guardamatonsKOdDone && kosByGuardamatonDone && laserGridKOsDone && rampagePickupsDone && ghostPickupsDone && welkHatPickupsDone && flashPickupsDone && gaseousPickupsDone && alarmsCanceledDone && pickupEscapesDone && switchesHitDone && trapEnemyKOsDone && trapCritterKOsDone && levelsReplayedDone && CritterEscape.GetAchievementCount() == 324)
		{
			// Only the prefs flag is written here; no post call is made for it.
			PlayerPrefs.SetInt("AC36", 1);
		}
	}

	/// <summary>
	/// Can be called with no setup, because it creates the manager on demand through the singleton
	/// helper.
	/// </summary>
	public static void PostAchievement(string id, bool wasObtained, string description, bool showPopup)
	{
		AchievementsManagerSingleton();
	}

	/// <summary>
	/// Like PostAchievement, this ensures a manager exists before it returns.
	/// </summary>
	public static void PostAchievementProgress(string id, float percentageComplete, string description)
	{
		AchievementsManagerSingleton();
	}

	/// <summary>
	/// Builds a new GameObject carrying this component when none is live. Unity then calls Start on
	/// it, which schedules the next batch.
	/// </summary>
	public static void AchievementsManagerSingleton()
	{
		if (instance == null)
		{
			GameObject managerObject = new GameObject("AchievementsManager");
			instance = managerObject.AddComponent<AchievementsManager>();
		}
	}

	private void Start()
	{
		// Each new manager starts one batching run. Because of this, every object created by the
		// singleton helper handles exactly one batch.
		StartCoroutine(BeginBatching());
	}

	/// <summary>
	/// Runs a single batch five seconds after the manager starts, then removes the manager, so the
	/// next report starts a new one.
	/// </summary>
	private IEnumerator BeginBatching()
	{
		yield return new WaitForSeconds(5f);
		// If no reports arrived during the wait, no batch runs and neither the final check nor the
		// clear happens, but the object is still destroyed.
		if (AchievementUpdateList.Count > 0)
		{
			BatchUpdateAchievements();
		}
		Destroy(gameObject);
	}
}

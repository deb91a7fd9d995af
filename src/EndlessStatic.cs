/*
 * Holds the endless run's settings as static fields and evolves them stage by stage. newEndless
 * resets the run. Each nextStage call then either sets stage 1's fixed values or adds a random
 * bomb type and random difficulty steps. newChallenge draws those steps from the thingsToAdd
 * codes, and addNewBomb draws types from those not yet allowed. EndlessController reads these
 * fields when a stage scene starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessStatic{
	public static int currentStage;
	public static float stageTimer;
	public static int score;
	public static int health;
	public static float spawnRate;
	public static float timeScale;
	public static int maxBombs;
	public static float flagTimer;
	public static float flagDuration;
	public static float flagSpawnRate;
	public static float flagTimeScale;
	public static int flagMaxBombs;
	public static bool allowBasicBomb;
	public static bool allowArrowBomb;
	public static bool allowReverseArrowBomb;
	public static bool allowSpikeBomb;
	public static bool allowPoisonJar;
	public static bool allowShieldBomb;
	public static bool allowSmokeBomb;
	public static bool allowAlienBomb;
	public static bool allowBombServitor;

	public static int stageInfo;


	/// <summary>
	/// spawnList records the bomb type codes unlocked so far; thingsToAdd holds the challenge codes
	/// still eligible, and each is removed once its value reaches a cap.
	/// </summary>
	static List<int> spawnList = new List<int>();
	static List<int> thingsToAdd = new List<int>();

	public static void newEndless(){
		currentStage = 0;
		stageInfo = -1;
		score = 0;
		health = 0;
		spawnRate = 1.0f;
		timeScale = 1.0f;
		maxBombs = 4;
		flagMaxBombs = 6;
		Time.timeScale = 1.0f;
		allowBasicBomb = false;
		allowArrowBomb = false;
		allowReverseArrowBomb = false;
		allowSpikeBomb = false;
		allowPoisonJar = false;
		allowShieldBomb = false;
		allowSmokeBomb = false;
		allowAlienBomb = false;
		allowBombServitor = false;
		spawnList.Clear ();
		thingsToAdd.Clear ();
		// Challenge codes 2 to 8 start eligible; code 1 is not added here.
		thingsToAdd.Add (2);
		thingsToAdd.Add (3);
		thingsToAdd.Add (4);
		thingsToAdd.Add (5);
		thingsToAdd.Add (6);
		thingsToAdd.Add (7);
		thingsToAdd.Add (8);
	
	}

	public static void nextStage(){
		currentStage++;
		if (currentStage == 1) {
			allowBasicBomb = true;
			// Stage 1 has the basic bomb plus one more type that addNewBomb draws from the other
			// eight.
			spawnList.Add (1);
			addNewBomb ();
			stageTimer = 40;
			score = 0;
			health = 3;
			spawnRate = 0.6f;
			timeScale = 1.0f;
			maxBombs = 4;
			Time.timeScale = 1.0f;
			flagTimer = 20;
			flagDuration = 20;
			flagSpawnRate = 0.2f;
			flagTimeScale = 0.4f;
			flagMaxBombs = 6;
		} else {
			// Later stages add a bomb type while spawnList holds fewer than 10 entries and
			// otherwise run two extra challenges; two more challenges follow in both cases, and
			// the new timeScale applies at once.
			if (spawnList.Count < 10) {
				addNewBomb ();
			} else {
				newChallenge ();
				newChallenge ();
			}
			newChallenge ();
			newChallenge ();
			Time.timeScale = timeScale;
		}
	}
		
	static private void newChallenge(){
		if (thingsToAdd.Count == 0) {
			stageInfo = -1;
			return;
		}
		int randomFromList = Random.Range (0, thingsToAdd.Count);
		// Only the last pick of a stage remains in stageInfo for the banner.
		stageInfo = thingsToAdd [randomFromList];
		switch (thingsToAdd [randomFromList]) {
		case 1:
			addNewBomb ();
			if (spawnList.Count == 7) {
				thingsToAdd.Remove (1);
			}
			break;
		case 2:
			spawnRate -= 0.1f;
			// Starting from 0.6, the steps run 0.5, 0.4, 0.3 and 0.2; then about 0.1 is raised to
			// the 0.175 floor and code 2 leaves the pool.
			if (spawnRate < 0.175f) {
				thingsToAdd.Remove (2);
				spawnRate = 0.175f;
			}
			break;
		case 3:
			timeScale += 0.1f;
			break;
		case 4:
			flagDuration += 4;
			stageTimer += 4;
			break;
		case 5:
			flagSpawnRate -= 0.065f;
			// From 0.2, one step gives 0.135 and the next is clamped to 0.125, ending code 5.
			if (flagSpawnRate < 0.125f) {
				flagSpawnRate = 0.125f;
				thingsToAdd.Remove (5);
			}
			break;
		case 6:
			flagTimeScale += 0.15f;
			break;
		case 7:
			maxBombs += 1;
			// From 4, two picks reach 6 and end code 7; each pick also raises flagMaxBombs toward
			// 8.
			if (maxBombs >= 6) {
				thingsToAdd.Remove (7);
			}
			if (flagMaxBombs < 8) {
				flagMaxBombs += 1;
				if (flagMaxBombs == 8) {
					// List.Remove returns false when the code is already gone, so codes 7 and 8
					// can both try to remove code 8.
					thingsToAdd.Remove (8);
				}
			}
			break;
		case 8:
			flagMaxBombs += 1;
			if (flagMaxBombs == 8) {
				thingsToAdd.Remove (8);
			}
			break;
		}
	}

	static void addNewBomb(){
		List<int> chooseBomb = new List<int>();
		// The candidates are type codes 1 to 9 whose flag is still false; once all nine are
		// allowed, the method returns with nothing changed.
		if (allowBasicBomb == false) {
			chooseBomb.Add (1);
		}
		if (allowArrowBomb == false) {
			chooseBomb.Add (2);
		}
		if (allowReverseArrowBomb == false) {
			chooseBomb.Add (3);
		}
		if (allowSpikeBomb == false) {
			chooseBomb.Add (4);
		}
		if (allowPoisonJar == false) {
			chooseBomb.Add (5);
		}
		if (allowShieldBomb == false) {
			chooseBomb.Add (6);
		}
		if (allowSmokeBomb == false) {
			chooseBomb.Add (7);
		}
		if (allowAlienBomb == false) {
			chooseBomb.Add (8);
		}
		if (allowBombServitor == false) {
			chooseBomb.Add (9);
		}
		if (chooseBomb.Count == 0) {
			return;
		}
		int random = Random.Range (0, chooseBomb.Count);
		random = chooseBomb [random];
		switch (random) {
		case 1:
			spawnList.Add (1);
			allowBasicBomb = true;
			break;
		case 2:
			spawnList.Add (2);
			allowArrowBomb = true;
			break;
		case 3:
			spawnList.Add (3);
			allowReverseArrowBomb = true;
			break;
		case 4:
			spawnList.Add (4);
			allowSpikeBomb = true;
			break;
		case 5:
			spawnList.Add (5);
			allowPoisonJar = true;
			break;
		case 6:
			spawnList.Add (6);
			allowShieldBomb = true;
			break;
		case 7:
			spawnList.Add (7);
			allowSmokeBomb = true;
			break;
		case 8:
			spawnList.Add (8);
			allowAlienBomb = true;
			break;
		case 9:
			spawnList.Add (9);
			allowBombServitor = true;
			break;
		default:
			Debug.LogError ("Something is wrong");
			break;
		}
		if (spawnList.Count == 9) {
			thingsToAdd.Remove (1);
		}
	}
}

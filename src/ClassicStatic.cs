/*
 * Holds one classic-mode level's settings as process-wide static fields: a level timer, which bomb
 * types may spawn, the starting spawn rate, level number, bomb cap and star threshold, plus lists
 * of flag and after values. Being static, they keep their values across scene loads until
 * overwritten.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

static public class ClassicStatic {
	static public int levelTimer;
	static public bool allowBasicBomb;
	static public bool allowArrowBomb;
	static public bool allowReverseArrowBomb;
	static public bool allowSpikeBomb;
	static public bool allowPoisonJar;
	static public bool allowShieldBomb;
	static public bool allowSmokeBomb;
	static public bool allowAlienBomb;
	static public bool allowBombServitor;
	static public float startingSpawnRate;
	static public int currentLevel;
	static public int maxBombs;
	static public int threeStars;

	/// <summary>
	/// These lists start empty, and this class never clears them.
	/// </summary>
	static public List<int> flag = new List<int>();
	static public List<float> afterSpawnRate = new List<float>();
	static public List<float> afterTimeScale = new List<float> ();

	static public List<int> afterMaxBombs = new List<int> ();
	static public List<int> flagMaxBombs = new List<int> ();
	static public List<float> flagDuration = new List<float> ();
	static public List<float> flagSpawn = new List<float> ();
	static public List<float> flagTimeScale = new List<float>();
}

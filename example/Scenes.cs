// The scenes, built in code as the scene files would build them: every object a script's field
// holds, named after that field, made in the order the scripts' Awake needs. The art is blank
// placeholder sprites that carry a name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder fills the scene being loaded. Scripts get their references through the fields set
/// here, and the tests find objects by these names, so renaming one breaks both.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Twenty-four sprites, wallpaper0 to wallpaper23. The boot scene and the wallpaper shop share
	/// them, so an index means the same sprite in both. The boot test expects saved paper 5 to show
	/// wallpaper6.
	/// </summary>
	static readonly Sprite[] wallpapers = Enumerable.Range (0, 24).Select (i => new Sprite ("wallpaper" + i)).ToArray ();

	/// <summary>
	/// Keys are the scene names that the scripts and tests load.
	/// </summary>
	public static void register () {
		SceneManager.builders ["0.LoadingUp"] = loadingUp;
		SceneManager.builders ["1.1.MainMenu"] = () => make ("StartMenuFunction").AddComponent<StartMenuFunction> ();
		SceneManager.builders ["1.2.PlaySelection"] = () => make ("PlaySelectionFunction").AddComponent<PlaySelectionFunction> ();
		SceneManager.builders ["1.3.StageSelection"] = stageSelection;
		SceneManager.builders ["2.0.HintScene"] = () => make ("HintSceneScript").AddComponent<HintSceneScript> ();
		SceneManager.builders ["2.1.ClassicScene"] = () => board (false);
		SceneManager.builders ["2.2.EndlessScene"] = () => board (true);
		SceneManager.builders ["3.1.WinGameScene"] = winGame;
		SceneManager.builders ["3.2.EndlessSceneEnding"] = endlessEnding;
		SceneManager.builders ["1.4.1.WallpaperShop"] = wallpaperShop;
		// These scenes build nothing. The tests only check that they are reached.
		foreach (string empty in new[] { "1.4.ShopBomber", "1.4.2.ProShop", "1.5.OptionScene", "3.0.LoseGameScene" })
			SceneManager.builders [empty] = () => { };
	}

	/// <summary>
	/// A null parent passes a null transform and leaves the object at the root. Pass false for
	/// active on objects a script shows later.
	/// </summary>
	static GameObject make (string name, bool active = true, GameObject parent = null, string tag = "Untagged") {
		GameObject o = new GameObject (name);
		o.tag = tag;
		o.transform.parent = parent?.transform;
		o.SetActive (active);
		return o;
	}

	static Text text (string name, string value = "", bool active = true, GameObject parent = null, string tag = "Untagged") {
		Text t = make (name, active, parent, tag).AddComponent<Text> ();
		t.text = value;
		return t;
	}

	/// <summary>
	/// The banner and the full-screen ad are children of the wallpaper object. LoadingUp receives
	/// both the wallpaper sprites and that object.
	/// </summary>
	static void loadingUp () {
		GameObject wallpaper = make ("Wallpaper");
		wallpaper.AddComponent<SpriteRenderer> ();
		make ("SmallBanner", parent: wallpaper);
		// The interstitial test counts log lines that carry this unit id.
		make ("FullAds", parent: wallpaper).AddComponent<InterstitialAd> ().adUnitId = "interstitial";
		LoadingUp loadingUp = make ("LoadingUp").AddComponent<LoadingUp> ();
		loadingUp.wallpaper = wallpapers;
		loadingUp.background = wallpaper;
		make ("CaptureScreenShot").AddComponent<CaptureScreenShot> ();
	}

	/// <summary>
	/// Eighteen stage buttons, nine per page. Page2 starts hidden.
	/// </summary>
	static void stageSelection () {
		StageSceneButtons buttons = make ("StageSceneButtons").AddComponent<StageSceneButtons> ();
		make ("LevelSaveLoad").AddComponent<LevelSaveLoad> ();
		StageDisplayer displayer = make ("StageDisplayer").AddComponent<StageDisplayer> ();
		buttons.page1 = make ("page1");
		buttons.page2 = make ("page2", false);
		buttons.pageNumber = text ("pageNumber");
		displayer.locked = new Sprite ("locked");
		displayer.unlocked = new Sprite ("unlocked");
		displayer.oneStar = new Sprite ("oneStar");
		displayer.twoStars = new Sprite ("twoStars");
		displayer.threeStars = new Sprite ("threeStars");
		// Button i goes to index i - 1 of levelList and textList, so stage 1 is index 0.
		for (int i = 1; i <= 18; i++) {
			GameObject button = make ("levelButton" + i, parent: i <= 9 ? buttons.page1 : buttons.page2);
			button.AddComponent<Image> ();
			displayer.levelList.Add (button.AddComponent<Button> ());
			displayer.textList.Add (text ("levelText" + i, i.ToString (), parent: button));
		}
	}

	/// <summary>The classic board, or the endless one with EndlessController in LevelController's place.</summary>
	static void board (bool endless) {
		make ("Main Camera").AddComponent<Camera> ();
		make ("MouseController").AddComponent<MouseController> ();
		// Exactly one of level and endlessLevel is made. The other stays null, and only the
		// matching branch below uses it.
		LevelController level = endless ? null : make ("LevelController").AddComponent<LevelController> ();
		EndlessController endlessLevel = endless ? make ("EndlessController").AddComponent<EndlessController> () : null;
		BombSpawn spawn = make ("BombSpawn").AddComponent<BombSpawn> ();
		PlayerInfo player = make ("PlayerInfo").AddComponent<PlayerInfo> ();
		PowerController power = make ("PowerController").AddComponent<PowerController> ();
		Hammer hammer = make ("hammer", false).AddComponent<Hammer> ();
		hammer.powerController = power;

		// The bars are tagged as the tiles are, so that the end of a round hides them with the board.
		Text scoreUI = text ("scoreUI", tag: "BoardTitle");
		Slider timerSlider = make ("timerSlider", tag: "BoardTitle").AddComponent<Slider> ();
		Canvas pauseCanvas = make ("pauseCanvas", false).AddComponent<Canvas> ();
		GameObject textPanel = make ("textPanel", false);
		GameObject hugeWave = make ("HugeWaveIsComing", false);
		List<Button> powerButton = new List<Button> ();
		List<Text> powerText = new List<Text> ();
		// Four power slots. PowerController's five lists must stay the same length, one entry per
		// slot, with timer and points at zero and no cooldown. The sprites are the only untagged
		// part of a slot.
		for (int i = 0; i < 4; i++) {
			powerButton.Add (make ("powerButton" + i, tag: "BoardTitle").AddComponent<Button> ());
			powerText.Add (text ("powerText" + i, tag: "BoardTitle"));
			power.powerSlider.Add (make ("powerSlider" + i, tag: "BoardTitle").AddComponent<Slider> ());
			power.powerSprite.Add (make ("powerSprite" + i).AddComponent<Image> ());
			power.powerTimer.Add (0);
			power.powerPoint.Add (0);
			power.powerCooldown.Add (false);
		}
		if (endless) {
			endlessLevel.timerSlider = timerSlider;
			endlessLevel.scoreUI = scoreUI;
			endlessLevel.pauseCanvas = pauseCanvas;
			endlessLevel.stageComplete = make ("stageComplete", false);
			endlessLevel.HugeWaveIsComing = hugeWave;
			endlessLevel.textPanel = textPanel;
			endlessLevel.stageLevel = text ("stageLevel", parent: textPanel);
			endlessLevel.stageInfo = text ("stageInfo", parent: textPanel);
			endlessLevel.flagSprite = make ("flagSprite", false, tag: "BoardTitle");
			endlessLevel.flagSprite.AddComponent<RectTransform> ();
			endlessLevel.bombSpawner = spawn;
			endlessLevel.powerButton = powerButton;
			endlessLevel.powerText = powerText;
		} else {
			level.timerSlider = timerSlider;
			level.scoreUI = scoreUI;
			level.pauseCanvas = pauseCanvas;
			level.youWinIndicator = make ("youWinIndicator", false);
			level.HugeWaveIsComing = hugeWave;
			level.stageInfo = text ("stageInfo", parent: textPanel);
			level.starInfo = text ("starInfo", parent: textPanel);
			level.textPanel = textPanel;
			level.powerButton = powerButton;
			level.powerText = powerText;
			// Three flag markers, flag0 to flag2. They start hidden and carry the board tag.
			for (int i = 0; i < 3; i++) {
				level.flag.Add (make ("flag" + i, false, tag: "BoardTitle"));
				level.flag [i].AddComponent<RectTransform> ();
			}
			level.bombSpawner = spawn;
			// A classic stage lasts 40 seconds. The win test waits exactly that long.
			level.levelTimer = 40;
		}

		spawn.mb = text ("mb", active: false);
		// At most five bombs at once. The spawn test asserts that cap on every second it checks.
		spawn.allowBasicBomb = true;
		spawn.spawnRate = 1;
		spawn.maxBombs = 5;
		// The second argument is the fuse in seconds: 3 for most bombs, 2.5 for spike, 2 for
		// alien, 4 for shield and servitor. The bomb tests wait 3.1 for a basic fuse and 2.1 for a
		// servitor's half fuse.
		spawn.basicBombPrefab = prefab<BasicBomb> ("basicBombPrefab", 3);
		spawn.fowardArrowBombPrefab = prefab<FowardArrowBomb> ("fowardArrowBombPrefab", 3);
		spawn.reverseArrowBombPrefab = prefab<ReverseArrowBomb> ("reverseArrowBombPrefab", 3);
		spawn.spikeBombPrefab = prefab<SpikeBomb> ("spikeBombPrefab", 2.5f);
		spawn.poisonJarPrefab = prefab<PoisonJar> ("poisonJarPrefab", 3);
		spawn.shieldBombPrefab = prefab<ShieldBomb> ("shieldBombPrefab", 4);
		spawn.smokeBombPrefab = prefab<SmokeBomb> ("smokeBombPrefab", 3);
		spawn.alienBombPrefab = prefab<AlienBomb> ("alienBombPrefab", 2);
		spawn.bombServitorPrefab = prefab<BombServitor> ("bombServitorPrefab", 4);

		player.scoreUI = scoreUI;
		player.heartText = text ("heartText", tag: "BoardTitle");
		player.bombSpawner = spawn.gameObject;
		player.dieIndicator = make ("dieIndicator", false);
		player.youLoseIndicator = make ("youLoseIndicator", false);

		power.invinciblePanel = make ("invinciblePanel");
		power.invincibleDuration = make ("invincibleDuration", parent: power.invinciblePanel).AddComponent<Slider> ();
		power.hammer = hammer;
		power.hammerCanvas = make ("hammerCanvas", false).AddComponent<Canvas> ();
		power.dummyCanvas = make ("dummyCanvas", false);
		power.invincibleCanvas = make ("invincibleCanvas", false).AddComponent<Canvas> ();
		power.powerButton = powerButton;
		power.powerText = powerText;

		// A 3 by 3 grid named "tile" + x + y, so tile11 is the centre. Tiles are 2.85 apart with
		// 2.85-wide colliders, so they touch with no gap. Centres run 1.65, 4.5, 7.35 in x and
		// -7.4, -10.25, -13.1 in y.
		for (int x = 0; x < 3; x++) {
			for (int y = 0; y < 3; y++) {
				GameObject tile = make ("tile" + x + y, tag: "BoardTitle");
				tile.transform.position = new Vector3 (1.65f + 2.85f * x, -7.4f - 2.85f * y, 1);
				tile.AddComponent<BoxCollider> ().size = new Vector3 (2.85f, 2.85f, 1);
				BoardTitle title = tile.AddComponent<BoardTitle> ();
				title.x = x;
				title.y = y;
				title.powerController = power;
			}
		}
	}

	/// <summary>A bomb prefab waits inactive outside the board, as an asset would.</summary>
	static T prefab<T> (string name, float seconds) where T : ParentBomb, new() {
		// Parked at x -10, left of every tile centre (the leftmost is 1.65). Its 2.5 collider is
		// smaller than a 2.85 tile.
		GameObject o = make (name, false, tag: "Bomb");
		o.transform.position = new Vector3 (-10, 0, 0);
		o.AddComponent<BoxCollider> ().size = new Vector3 (2.5f, 2.5f, 1);
		T bomb = o.AddComponent<T> ();
		bomb.seconds = seconds;
		return bomb;
	}

	/// <summary>
	/// All three star images start with the sprite named star. Which ones show is up to
	/// WinGameScript.
	/// </summary>
	static void winGame () {
		WinGameScript win = make ("WinGameScript").AddComponent<WinGameScript> ();
		win.stageText = text ("stageText");
		win.pointEarned = text ("pointEarned");
		win.stageBonus = text ("stageBonus");
		win.starBonus = text ("starBonus");
		win.totalPoints = text ("totalPoints");
		win.starImage = new Image[3];
		for (int i = 0; i < 3; i++) {
			win.starImage [i] = make ("starImage" + i).AddComponent<Image> ();
			win.starImage [i].sprite = new Sprite ("star");
		}
	}

	static void endlessEnding () {
		EndlessSceneScript ending = make ("EndlessSceneScript").AddComponent<EndlessSceneScript> ();
		ending.stageText = text ("stageText");
		ending.pointEarned = text ("pointEarned");
		ending.stageBonus = text ("stageBonus");
		ending.totalPoints = text ("totalPoints");
		ending.bestStage = text ("bestStage");
		ending.bestPoint = text ("bestPoint");
	}

	/// <summary>
	/// Three pages and 23 price texts, placed eight to a page by i / 8. PriceList0 to 7 go on
	/// page1, 8 to 15 on page2, and 16 to 22 on page3, which holds seven.
	/// </summary>
	static void wallpaperShop () {
		CosmesticScript shop = make ("CosmesticScript").AddComponent<CosmesticScript> ();
		shop.yourPoint = text ("yourPoint");
		shop.pageNumber = text ("pageNumber");
		// ToList gives the shop its own list over the shared sprites.
		shop.wallpaperList = wallpapers.ToList ();
		for (int i = 0; i < 3; i++)
			shop.pageList.Add (make ("page" + (i + 1)));
		for (int i = 0; i < 23; i++)
			shop.priceList.Add (text ("priceList" + i, parent: shop.pageList [i / 8]));
	}
}

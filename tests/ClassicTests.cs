/*
 * Plays the classic mode from the main menu through a stage to its win, lose and pause screens.
 * The tests check scene names, which objects are shown, UI texts, the static PlayerInfo fields and
 * the XML files in the test's save folder. Most tests start with classic (n), which leaves the
 * stage running after its banner. They raise or lower PlayerInfo.health, or switch the BombSpawn
 * object off, to control how the stage ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The classic stage, its pause menu and the win screen.</summary>
public class ClassicTests : Play {
	[Fact]
	public void StageOneShowsItsBannerSpawnsBombsThatTapsPopAndIsWonWhenTheTimerEnds () {
		Host.start ();
		// Three seconds carry the hint scene on to the stage, which opens paused behind its
		// banner.
		run ("click StartMenuFunction.playButtonPressed", "click PlaySelectionFunction.classicButtonPressed", "click StageSceneButtons.loadClassicLevel 1", "wait 3");
		Assert.True (shown ("textPanel") && PlayerInfo.isPaused);
		// starInfo shows the stage's three-star target.
		Assert.Equal ("3", text ("starInfo"));
		// These waits outlast the banner and give the spawner time to place its first bombs.
		run ("wait 1.8", "wait 2");
		ParentBomb bomb = bombs () [0];
		Assert.All (bombs (), b => Assert.IsType<BasicBomb> (b));
		// The tap goes to the bomb's own cell. It should pop the bomb and raise the score shown to
		// 1.
		run (tap (bomb.cellX (), bomb.cellY ()));
		Assert.Equal ("1", text ("scoreUI"));
		Assert.DoesNotContain (bomb, bombs ());
		// With ninety-nine hearts, only the timer can end the stage.
		PlayerInfo.health = 99;
		// Polls in 0.1-second steps until the win indicator shows.
		while (!shown ("youWinIndicator"))
			run ("wait 0.1");
		Assert.Empty (bombs ());
		// When the stage is won, all bombs are cleared and the score, the timer and a board tile
		// are all hidden.
		Assert.False (shown ("scoreUI") || shown ("timerSlider") || shown ("tile11"));
		run ("wait 1.5");
		Assert.Equal ("3.1.WinGameScene", scene);
	}

	[Fact]
	public void HeartsBelowOneLoseTheStage () {
		classic (1);
		// Any heart count below one must show the lose indicator within one frame of 0.1 seconds.
		PlayerInfo.health = 0;
		run ("wait 0.1");
		Assert.True (shown ("youLoseIndicator"));
		run ("wait 1.5");
		Assert.Equal ("3.0.LoseGameScene", scene);
	}

	[Fact]
	public void SpawnsStayUnderTheCapOnFreeCellsAndFreedCellsFillAgain () {
		classic (1);
		PlayerInfo.health = 99;
		for (int second = 0; second < 12; second++) {
			run ("wait 1");
			ParentBomb[] now = bombs ();
			// Stage one caps the board at five bombs.
			Assert.InRange (now.Length, 0, 5);
			// cellX × 3 + cellY gives each of the nine cells its own key from 0 to 8, so a
			// repeated key would mean two bombs on one cell.
			Assert.Equal (now.Length, now.Select (b => b.cellX () * 3 + b.cellY ()).Distinct ().Count ());
			// The board sum must equal the bomb count. Each bomb therefore marks exactly one cell,
			// and a freed cell must go back to 0 before it is filled again.
			Assert.Equal (now.Length, BombSpawn.board.Cast<int> ().Sum ());
		}
	}

	[Fact]
	public void AFlagWarnsFourSecondsAheadThenSetsItsRatesAndRestoresThemAfter () {
		save ("LevelInformation.xml", new int[19]);
		classic (3);
		PlayerInfo.health = 999;
		BombSpawn spawn = find<BombSpawn> ("BombSpawn");
		// The warning must be shown 18.5 seconds into stage 3.
		run ("wait 18.5");
		Assert.True (shown ("HugeWaveIsComing"));
		// At 20.2 seconds the wave has begun and its own time scale, spawn rate and cap apply. The
		// array holds floats, so the 7 is compared as 7f.
		run ("wait 1.7");
		Assert.Equal (new[] { 1.5f, 0.25f, 7 }, new[] { Time.timeScale, spawn.spawnRate, spawn.maxBombs });
		// At 33.7 seconds the wave is over and the stage's own values must be back.
		run ("wait 13.5");
		Assert.Equal (new[] { 1.25f, 0.4f, 5 }, new[] { Time.timeScale, spawn.spawnRate, spawn.maxBombs });
	}

	[Fact]
	public void PauseFreezesTimeAndHidesTheBarsResumeRestoresTheWaveTimeScale () {
		classic (1);
		PlayerInfo.health = 99;
		// By 16 seconds stage one is in its wave. Resume must bring back the wave's time scale of
		// 1.5, not 1.
		run ("wait 16");
		ParentBomb bomb = place<BasicBomb> (1, 1);
		run ("click LevelController.pauseGame");
		float timer = find<Slider> ("timerSlider").value;
		// A time scale of 0 makes SceneManager's deltaTime 0, so game time stops: the timer slider
		// must not move and the placed bomb must not go off.
		Assert.Equal (0, Time.timeScale);
		Assert.True (shown ("pauseCanvas") && !shown ("scoreUI") && !shown ("timerSlider") && !shown ("powerButton0"));
		run ("wait 5");
		Assert.Equal (timer, find<Slider> ("timerSlider").value);
		Assert.Contains (bomb, bombs ());
		// This runs two more pause and resume cycles, so resuming must restore 1.5 each time and
		// not whatever value it last saw.
		run ("click LevelController.pauseGame", "wait 5", "click LevelController.pauseGame", "click LevelController.pauseGame");
		Assert.Equal (1.5f, Time.timeScale);
		Assert.True (shown ("timerSlider") && shown ("flag0"));
	}

	[Theory]
	[InlineData ("click PlaySelectionFunction.classicButtonPressed", "click StageSceneButtons.loadClassicLevel 1", "click LevelController.pauseGame")]
	[InlineData ("click PlaySelectionFunction.endlessButtonPressed", "", "click EndlessController.pauseGame")]
	public void PausePressedDuringTheStageBannerLeavesTheStageRunning (string mode, string stage, string pause) {
		Host.start ();
		run ("click StartMenuFunction.playButtonPressed", mode, stage, "wait 3", pause, "wait 2");
		// A pause pressed during the banner is refused: two seconds later the time scale is 1 and
		// the banner has gone.
		Assert.Equal (1, Time.timeScale);
		Assert.False (shown ("textPanel"));
	}

	[Fact]
	public void PauseMenuRestartsTheStageOrExitsToPlaySelection () {
		classic (1);
		PlayerInfo.score = 5;
		// A restart from the pause menu must reset the score to 0 and the time scale from the
		// paused 0 back to 1.
		run ("click LevelController.pauseGame", "click LevelController.startNewGame");
		Assert.Equal ("2.1.ClassicScene", scene);
		Assert.Equal (new[] { 0, 1 }, new[] { PlayerInfo.score, (int)Time.timeScale });
		run ("click LevelController.pauseGame", "click LevelController.exitScene");
		Assert.Equal ("1.2.PlaySelection", scene);
		// Leaving through the pause menu must also clear the paused flag.
		Assert.False (PlayerInfo.isPaused);
	}

	[Fact]
	public void WinScreenAddsBonusedPointsSavesTheStarsAndOpensTheNextStage () {
		save ("GameInformation.xml", 100);
		classic (1);
		PlayerInfo.score = 50;
		// With the spawner off, no bombs can cost hearts, so the stage runs out its 40-second
		// timer with all three hearts.
		find<BombSpawn> ("BombSpawn").gameObject.SetActive (false);
		run ("wait 40");
		Assert.Equal ("3.1.WinGameScene", scene);
		// Three stars multiply the 50 points by 1.4, giving 70, and 100 + 70 = 170 are saved.
		Assert.Equal (170, saved<int> ("GameInformation.xml"));
		// The record gives stage 1 three stars, marks stage 2 with 0 as opened, and keeps stage 3
		// at -1.
		Assert.Equal (new[] { 3, 0, -1 }, saved<int[]> ("LevelInformation.xml").Take (3));
		run ("wait 6");
		Assert.Equal (new[] { "1", "50", "1.4", "70" }, new[] { text ("stageText"), text ("pointEarned"), text ("starBonus"), text ("totalPoints") });
		Assert.True (shown ("starImage2"));
		// A replay with one heart must not lower the three stars already saved.
		EndgameStatic.health = 1;
		run ("load 3.1.WinGameScene");
		Assert.Equal (3, saved<int[]> ("LevelInformation.xml") [0]);
		run ("click WinGameScript.restartButton");
		Assert.Equal ("2.1.ClassicScene", scene);
		run ("load 3.1.WinGameScene", "click WinGameScript.nextStageButton");
		Assert.Equal ("1.3.StageSelection", scene);
		// Stage selection paints button 1 from the saved stars.
		Assert.Equal ("threeStars", find<Image> ("levelButton1").sprite.name);
		run ("load 3.1.WinGameScene", "click WinGameScript.upgradeButton");
		Assert.Equal ("1.4.ShopBomber", scene);
	}

	/// <summary>
	/// Each row gives the three-star heart target, the hearts left, the expected stars and the
	/// bonus factor: full hearts give ×1.4, two of four give ×1.15, and one heart gives no bonus.
	/// </summary>
	[Theory]
	[InlineData (4, 4, 3, "1.4")]
	[InlineData (4, 2, 2, "1.15")]
	[InlineData (4, 1, 1, "1")]
	[InlineData (3, 1, 1, "1")]
	public void StarsComeFromHeartsLeftAgainstTheStageTarget (int target, int hearts, int stars, string bonus) {
		Host.start ();
		// The stage and its target are set directly, so the win scene is judged without playing a
		// stage.
		ClassicStatic.currentLevel = 4;
		ClassicStatic.threeStars = target;
		EndgameStatic.health = hearts;
		EndgameStatic.score = 10;
		run ("load 3.1.WinGameScene");
		Assert.Equal (stars, find<WinGameScript> ("WinGameScript").stars);
		Assert.Equal (bonus, text ("starBonus"));
	}
}

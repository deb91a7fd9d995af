/*
 * Covers the endless run: clearing a stage and moving on within the scene, the way EndlessStatic's
 * rules grow from stage to stage, and the ending screen's points and high scores. The scene tests
 * start with endless (), which boots, passes the hint scene and waits out the first banner. The
 * growth test calls EndlessStatic directly, with no scene loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The endless run and its ending.</summary>
public class EndlessTests : Play {
	[Fact]
	public void AClearedStageCarriesScoreAndHeartsIntoTheNextWithItsBanner () {
		endless ();
		// Stage one of the run lasts 40 seconds.
		Assert.Equal (40, find<UnityEngine.UI.Slider> ("timerSlider").maxValue);
		PlayerInfo.score = 30;
		PlayerInfo.health = 4;
		// With the spawner off, the stage can only end by its timer, with hearts and score
		// untouched.
		find<BombSpawn> ("BombSpawn").gameObject.SetActive (false);
		while (!shown ("stageComplete"))
			run ("wait 0.1");
		// The wave ends during the stage-complete wait and must not start again.
		run ("wait 0.8");
		// A restarted wave would leave the time scale above 1 here.
		Assert.Equal (1, Time.timeScale);
		Assert.True (shown ("stageComplete"));
		// Polls until the run moves to stage 2, which brings up the next banner.
		while (EndlessStatic.currentStage == 1)
			run ("wait 0.1");
		Assert.True (shown ("textPanel"));
		Assert.Equal ("STAGE\n2", text ("stageLevel"));
		Assert.NotEqual ("", text ("stageInfo"));
		// The score and hearts set before the clear carry into stage 2 unchanged.
		Assert.Equal (new[] { 30, 4 }, new[] { PlayerInfo.score, PlayerInfo.health });
		// Exactly three of the nine bomb types are allowed by stage 2.
		Assert.Equal (3, new[] { EndlessStatic.allowBasicBomb, EndlessStatic.allowArrowBomb, EndlessStatic.allowReverseArrowBomb, EndlessStatic.allowSpikeBomb, EndlessStatic.allowPoisonJar, EndlessStatic.allowShieldBomb, EndlessStatic.allowSmokeBomb, EndlessStatic.allowAlienBomb, EndlessStatic.allowBombServitor }.Count (a => a));
		PlayerInfo.health = 0;
		// With no hearts left, the run ends and its ending scene loads within these 3.8 seconds.
		run ("wait 2", "wait 1.8");
		Assert.Equal ("3.2.EndlessSceneEnding", scene);
	}

	[Fact]
	public void StagesAddEveryBombTypeThenUpgradesWithinTheirLimits () {
		EndlessStatic.newEndless ();
		// newEndless and one nextStage give the stage-one values, 3 hearts and stage 1.
		EndlessStatic.nextStage ();
		Assert.Equal (new[] { 40, 0.6f, 4, 20, 20, 0.2f, 0.4f, 6 }, new[] { EndlessStatic.stageTimer, EndlessStatic.spawnRate, EndlessStatic.maxBombs, EndlessStatic.flagTimer, EndlessStatic.flagDuration, EndlessStatic.flagSpawnRate, EndlessStatic.flagTimeScale, EndlessStatic.flagMaxBombs });
		Assert.Equal (new[] { 3, 1 }, new[] { EndlessStatic.health, EndlessStatic.currentStage });
		// This brings the run to stage 40, far enough for every value to reach its limit.
		for (int stage = 2; stage <= 40; stage++)
			EndlessStatic.nextStage ();
		Assert.True (EndlessStatic.allowBombServitor && EndlessStatic.allowAlienBomb && EndlessStatic.allowSmokeBomb && EndlessStatic.allowShieldBomb && EndlessStatic.allowPoisonJar && EndlessStatic.allowSpikeBomb && EndlessStatic.allowReverseArrowBomb && EndlessStatic.allowArrowBomb);
		// Comparisons are to three decimal places because the rates are built up from repeated
		// float steps.
		Assert.Equal (0.175f, EndlessStatic.spawnRate, 3);
		Assert.Equal (0.125f, EndlessStatic.flagSpawnRate, 3);
		// The caps stop at 6 and 8 however many more stages follow.
		Assert.Equal (new[] { 6, 8 }, new[] { EndlessStatic.maxBombs, EndlessStatic.flagMaxBombs });
	}

	[Fact]
	public void TheEndingAddsTheStageBonusedTotalAndSavesOnlyABeatenHighScore () {
		save ("GameInformation.xml", 10);
		// The saved best is stage 1 with 40 points.
		save ("highScore.xml", new[] { 1, 40 });
		endless ();
		PlayerInfo.score = 30;
		PlayerInfo.health = 0;
		run ("wait 2");
		Assert.Equal ("3.2.EndlessSceneEnding", scene);
		// The 30 points earned at stage 1 get no bonus and are added to the saved 10, giving 40.
		Assert.Equal (40, saved<int> ("GameInformation.xml"));
		// 30 points at stage 1 do not beat 40 at stage 1, so the best is kept.
		Assert.Equal (new[] { 1, 40 }, saved<int[]> ("highScore.xml"));
		run ("wait 4");
		Assert.Equal (new[] { "1", "30", "1", "30", "1", "40" }, new[] { text ("stageText"), text ("pointEarned"), text ("stageBonus"), text ("totalPoints"), text ("bestStage"), text ("bestPoint") });
		EndgameStatic.score = 50;
		run ("load 3.2.EndlessSceneEnding");
		// 50 points at stage 1 beat 40 and are saved.
		Assert.Equal (new[] { 1, 50 }, saved<int[]> ("highScore.xml"));
		EndlessStatic.currentStage = 3;
		EndgameStatic.score = 20;
		run ("load 3.2.EndlessSceneEnding");
		// Stage 3 beats stage 1 even with only 20 points, so the stage is compared first.
		Assert.Equal (new[] { 3, 20 }, saved<int[]> ("highScore.xml"));
		// At stage 3 the 20 points become 24 with the stage bonus. The running total is 40, then
		// plus 50, then plus 24.
		Assert.Equal (40 + 50 + 24, saved<int> ("GameInformation.xml"));
		run ("click EndlessSceneScript.restartButton");
		// A restart begins a fresh run at stage 1 with no score.
		Assert.Equal (new[] { 1, 0 }, new[] { EndlessStatic.currentStage, EndlessStatic.score });
		run ("load 3.2.EndlessSceneEnding", "click EndlessSceneScript.menuButton");
		Assert.Equal ("1.2.PlaySelection", scene);
		run ("load 3.2.EndlessSceneEnding", "click EndlessSceneScript.upgradeButton");
		Assert.Equal ("1.4.ShopBomber", scene);
	}
}

/*
 * Tests the four power-ups bought with score: the heart button, the invincible button, the hammer
 * (timeFreezer, then a tap or setHammer) and the clear-all button. Each test opens a stage, sets
 * the score, presses the power buttons and checks the score, hearts, canvases and bombs that
 * result. The endless test follows prices that rise with each use and stay raised into the next
 * stage.
 */
using Xunit;

/// <summary>The four power-ups, their refusals and the endless price rise.</summary>
public class PowerTests : Play {
	[Fact]
	public void HeartShieldHammerAndClearAllWorkForTheirPoints () {
		classic (1);
		PlayerInfo.score = 100;
		run ("click PowerController.heartButton");
		// A heart costs 15: 100 → 85, and the hearts go from 3 to 4.
		Assert.Equal (new[] { 4, 85 }, new[] { PlayerInfo.health, PlayerInfo.score });
		place<BasicBomb> (0, 0).seconds = 1.5f;
		// Invincibility costs 30 (85 → 55), and its button hides while the shield lasts.
		run ("click PowerController.invincibleButton");
		Assert.False (shown ("powerButton0"));
		run ("wait 3.1");
		// The 1.5-second fuse runs out while the shield is up, so no heart is lost, and afterwards
		// the button shows again.
		Assert.Equal (new[] { 4, 55 }, new[] { PlayerInfo.health, PlayerInfo.score });
		Assert.True (shown ("powerButton0"));
		// The hammer costs 20 (55 → 35) and opens the hammer canvas for a tap.
		run ("click PowerController.timeFreezer");
		Assert.True (shown ("hammerCanvas"));
		run (tap (1, 2));
		Assert.Equal (35, PlayerInfo.score);
		ParentBomb hammered = place<BasicBomb> (1, 2);
		// A bomb placed later on the hammered cell (1, 2) is still crushed within a second, for
		// one point (35 → 36).
		run ("wait 1");
		Assert.DoesNotContain (hammered, bombs ());
		Assert.Equal (36, PlayerInfo.score);
		run ("wait 2");
		Assert.False (shown ("hammer"));
		place<BasicBomb> (0, 0);
		place<BasicBomb> (2, 2);
		// Clearing all costs 27 (36 → 9). It scores nothing for the bombs it removes and frees
		// their cells.
		run ("click PowerController.destroyButton");
		Assert.Empty (bombs ());
		Assert.Equal (36 - 27, PlayerInfo.score);
		Assert.Equal (new[] { 0, 0 }, new[] { BombSpawn.board [0, 0], BombSpawn.board [2, 2] });
	}

	[Fact]
	public void TheHammerCanBePlacedByButton () {
		classic (1);
		PlayerInfo.score = 20;
		ParentBomb bomb = place<BasicBomb> (2, 1);
		// Hammer index 7 is the cell with x × 3 + y = 7, which is (2, 1). The bomb there goes for
		// one point after the 20-point price took the score to 0.
		run ("click PowerController.timeFreezer", "click PowerController.setHammer 7");
		Assert.DoesNotContain (bomb, bombs ());
		Assert.False (shown ("hammerCanvas"));
		Assert.Equal (1, PlayerInfo.score);
	}

	[Fact]
	public void PowerUpsAreRefusedWithoutPointsInCooldownAtFullHealthOrAfterTheRound () {
		classic (1);
		// With no points, all four powers are refused and no canvas opens.
		run ("click PowerController.heartButton", "click PowerController.invincibleButton", "click PowerController.timeFreezer", "click PowerController.destroyButton");
		Assert.Equal (new[] { 0, 3 }, new[] { PlayerInfo.score, PlayerInfo.health });
		Assert.False (shown ("hammerCanvas") || shown ("invincibleCanvas"));
		PlayerInfo.score = 100;
		// The second heart within the cooldown is refused, so only 15 points are spent.
		run ("click PowerController.heartButton", "click PowerController.heartButton");
		Assert.Equal (new[] { 85, 4 }, new[] { PlayerInfo.score, PlayerInfo.health });
		PlayerInfo.health = 5;
		// The cooldown is cleared by hand, so the refusal here can only come from the heart count
		// of 5.
		find<PowerController> ("PowerController").powerCooldown [0] = false;
		run ("click PowerController.heartButton");
		Assert.Equal (new[] { 85, 5 }, new[] { PlayerInfo.score, PlayerInfo.health });
		// Once the round is won, clear-all and the hammer are refused.
		PlayerInfo.isWin = true;
		run ("click PowerController.destroyButton", "click PowerController.timeFreezer");
		Assert.Equal (85, PlayerInfo.score);
		Assert.False (shown ("hammerCanvas"));
	}

	[Fact]
	public void EachEndlessUseRaisesThePriceForTheRun () {
		endless ();
		PlayerInfo.score = 200;
		run ("click PowerController.heartButton", "click PowerController.destroyButton");
		// In endless mode each use raises that power's price by one: 15 → 16 and 27 → 28.
		Assert.Equal (new[] { "16", "28" }, new[] { text ("powerText0"), text ("powerText3") });
		Assert.Equal (200 - 15 - 27, PlayerInfo.score);
		PlayerInfo.health = 99;
		find<BombSpawn> ("BombSpawn").gameObject.SetActive (false);
		// 45 seconds cover the 40-second stage and the move to stage 2, with the spawner off and
		// hearts kept high.
		run ("wait 45");
		Assert.Equal (2, EndlessStatic.currentStage);
		// The raised prices carry into stage 2, and unused powers keep their own prices.
		Assert.Equal (new[] { "16", "30", "20", "28" }, new[] { text ("powerText0"), text ("powerText1"), text ("powerText2"), text ("powerText3") });
		run ("click EndlessController.pauseGame", "click EndlessController.startNewGame");
		// A new game from the pause menu brings the heart price back to 15.
		Assert.Equal ("15", text ("powerText0"));
	}
}

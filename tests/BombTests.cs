/*
 * Each test opens a classic stage, stands bombs of chosen types on cells 0 to 2 of each axis with
 * place, runs timed frames and then checks which bombs are still tagged, along with the hearts,
 * the score and BombSpawn.board. place switches the spawner off, so the only bombs on the board
 * are the ones the test placed. Each board cell that place marks with 1 must read 0 again once its
 * bomb has gone.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The nine bomb types' rules.</summary>
public class BombTests : Play {
	[Fact]
	public void AStageSpawnsOnlyItsOwnBombTypes () {
		// Without a saved record only stage one opens (see the first-launch menu test), so a
		// nineteen-entry record is saved before boot to let classic (2) reach stage 2.
		save ("LevelInformation.xml", new int[19]);
		classic (2);
		// Ninety-nine hearts keep the stage from being lost during the ten seconds of waits (40 ×
		// 0.25).
		PlayerInfo.health = 99;
		HashSet<string> seen = new HashSet<string> ();
		for (int i = 0; i < 40; i++) {
			run ("wait 0.25");
			// Type names from every frame are pooled, so one stray type at any point fails the
			// sorted comparison below.
			seen.UnionWith (bombs ().Select (b => b.GetType ().Name));
		}
		Assert.Equal (new[] { "BasicBomb", "PoisonJar" }, seen.OrderBy (n => n));
	}

	[Fact]
	public void ASpentFuseCostsAHeartAndFreesTheCellButNotWhilePaused () {
		classic (1);
		ParentBomb bomb = place<SpikeBomb> (2, 2);
		// The four seconds pass while paused, so the fuse must not run and the hearts stay at 3
		// after resuming.
		run ("click LevelController.pauseGame", "wait 4", "click LevelController.pauseGame");
		Assert.Equal (3, PlayerInfo.health);
		// Unpaused time now burns the fuse: the spike bomb goes, costs one heart (3 → 2), scores
		// nothing and frees cell (2, 2).
		run ("wait 2.5");
		Assert.DoesNotContain (bomb, bombs ());
		Assert.Equal (new[] { 2, 0, 0 }, new[] { PlayerInfo.health, PlayerInfo.score, BombSpawn.board [2, 2] });
	}

	/// <summary>
	/// Row one: a forward arrow at (0, 0) with direction 1 hits (1, 0). Row two: a reverse arrow at
	/// (1, 0) with the same direction hits (0, 0), the opposite side.
	/// </summary>
	[Theory]
	[InlineData (false, 0, 0, 1, 1, 0)]
	[InlineData (true, 1, 0, 1, 0, 0)]
	[InlineData (false, 1, 1, 7, 2, 2)]
	[InlineData (true, 1, 1, 7, 0, 0)]
	public void AnArrowBlastExplodesTheNeighbourItPointsAtOrTheOppositeOne (bool reverse, int x, int y, int arrow, int nx, int ny) {
		classic (1);
		FowardArrowBomb bomb = reverse ? place<ReverseArrowBomb> (x, y) : place<FowardArrowBomb> (x, y);
		bomb.setDirection (arrow);
		ParentBomb neighbour = place<BasicBomb> (nx, ny);
		// The mirror cell (2 − nx, 2 − ny) has a 99-second fuse and cannot go on its own, so its
		// survival shows the blast reached one side only. For example, row three hits (2, 2) and
		// spares (0, 0).
		ParentBomb other = place<BasicBomb> (2 - nx, 2 - ny);
		other.seconds = 99;
		run ("wait 3.1");
		Assert.DoesNotContain (neighbour, bombs ());
		Assert.Contains (other, bombs ());
		// Two hearts are lost over the 3.1 seconds (3 → 1).
		Assert.Equal (1, PlayerInfo.health);
		Assert.Equal (0, BombSpawn.board [nx, ny]);
	}

	[Fact]
	public void AServitorWalksAtHalfFuseIntoAnEmptyCellOnly () {
		classic (1);
		BombServitor walker = place<BombServitor> (1, 1);
		walker.setDirection (0);
		BombServitor blocked = place<BombServitor> (2, 0);
		blocked.setDirection (3);
		place<BasicBomb> (2, 1).seconds = 99;
		// After 2.1 seconds, direction 0 has moved the walker from (1, 1) to (0, 1). Direction 3
		// would take the other servitor into (2, 1), but the long-fuse basic bomb holds that cell,
		// so it stays on (2, 0).
		run ("wait 2.1");
		Assert.Equal (new[] { 0, 1, 2, 0 }, new[] { walker.cellX (), walker.cellY (), blocked.cellX (), blocked.cellY () });
		Assert.Equal (new[] { 1, 0, 1 }, new[] { BombSpawn.board [0, 1], BombSpawn.board [1, 1], BombSpawn.board [2, 0] });
		PowerController power = find<PowerController> ("PowerController");
		// The walker must still be removable by a power at its new cell.
		power.powerTouch (1);
		Assert.DoesNotContain (walker, bombs ());
	}

	[Fact]
	public void AShieldTakesOneTapToBreakAndIsSparedByTheHammerUntilThen () {
		classic (1);
		ShieldBomb bomb = place<ShieldBomb> (0, 0);
		Assert.Equal ("Shield", bomb.name);
		// By the test's name, the hammer spares a shield that is not yet broken, so the first tap
		// only breaks it and the bomb is still there.
		find<PowerController> ("PowerController").powerTouch (0);
		run (tap (0, 0));
		Assert.Contains (bomb, bombs ());
		run (tap (0, 0));
		// The second tap removes it and scores one point.
		Assert.DoesNotContain (bomb, bombs ());
		Assert.Equal (1, PlayerInfo.score);
	}

	[Fact]
	public void APoisonJarCostsAHeartWhenTappedAndVanishesHarmlesslyWhenItsFuseRunsOut () {
		classic (1);
		place<PoisonJar> (0, 0);
		ParentBomb left = place<PoisonJar> (1, 0);
		// Tapping a jar costs a heart (3 → 2) and scores nothing.
		run (tap (0, 0));
		Assert.Equal (new[] { 2, 0 }, new[] { PlayerInfo.health, PlayerInfo.score });
		// The jar left alone runs out its fuse without costing a heart, and its cell (1, 0) is
		// freed.
		run ("wait 3.1");
		Assert.DoesNotContain (left, bombs ());
		Assert.Equal (new[] { 2, 0, 0 }, new[] { PlayerInfo.health, PlayerInfo.score, BombSpawn.board [1, 0] });
	}
}

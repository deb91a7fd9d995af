/*
 * Boots the game from saved XML files and walks its menus, stage selection, wallpaper shop,
 * screenshot key and interstitial ads, and checks that XMLInformation.copyXML copies the record.
 * Files written with save before Host.start are what the boot reads; saved reads back what the
 * game wrote. Host.start can be called again in the same test: it boots a second time from the
 * same folder.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boot, menus, stage selection, wallpaper shop, screenshots, ads and the save record.</summary>
public class MenuTests : Play {
	[Fact]
	public void BootLoadsTheSavesShowsTheSavedWallpaperAndOpensTheMenu () {
		save ("GameInformation.xml", 120);
		save ("PowerUpInfo.xml", new[] { 1, 2, 3, 4, 5, 6, 7, 8 });
		save ("currentPaper.xml", 5);
		save ("highScore.xml", new[] { 4, 300 });
		Host.start ();
		Assert.Equal ("1.1.MainMenu", scene);
		Assert.Equal (120, GlobalStatic.totalPoint);
		Assert.Equal (new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, GlobalStatic.powerUp);
		Assert.Equal (new[] { 4, 300 }, GlobalStatic.highScore);
		// The saved wallpaper index 5 shows the sprite named wallpaper6, so sprite names count
		// from 1.
		Assert.Equal ("wallpaper6", find<SpriteRenderer> ("Wallpaper").sprite.name);
		// Without an ads file, both ad objects show.
		Assert.True (shown ("FullAds") && shown ("SmallBanner"));
	}

	[Fact]
	public void BootWithoutSavesStartsCleanAndRemovedAdsHideTheAdObjects () {
		Host.start ();
		Assert.Equal (0, GlobalStatic.totalPoint);
		Assert.False (GlobalStatic.removeAds);
		// With no saves the boot starts at 0 points and the first wallpaper.
		Assert.Equal ("wallpaper1", find<SpriteRenderer> ("Wallpaper").sprite.name);
		// The second boot reads this file from the same folder and must hide both ad objects.
		save ("ads.xml", true);
		Host.start ();
		Assert.Equal ("1.1.MainMenu", scene);
		Assert.False (shown ("FullAds") || shown ("SmallBanner"));
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScenesAndQuitEnds () {
		Host.start ();
		run ("click StartMenuFunction.optionButtonPressed");
		Assert.Equal ("1.5.OptionScene", scene);
		run ("load 1.1.MainMenu", "click StartMenuFunction.playButtonPressed");
		Assert.Equal ("1.2.PlaySelection", scene);
		run ("click PlaySelectionFunction.backButtonPressed", "click StartMenuFunction.quitButtonPressed");
		// The quit button only sets Host.quit. No scene is loaded for it.
		Assert.True (Host.quit);
	}

	[Theory]
	[InlineData ("classicButtonPressed", "1.3.StageSelection")]
	[InlineData ("shopButtonPressed", "1.4.ShopBomber")]
	[InlineData ("proShopButtonPressed", "1.4.2.ProShop")]
	[InlineData ("backButtonPressed", "1.1.MainMenu")]
	public void PlaySelectionButtonsOpenTheirScenes (string button, string opened) {
		Host.start ();
		run ("click StartMenuFunction.playButtonPressed", "click PlaySelectionFunction." + button);
		Assert.Equal (opened, scene);
	}

	[Fact]
	public void EndlessStartsANewRunThroughTheHintScene () {
		Host.start ();
		run ("click StartMenuFunction.playButtonPressed", "click PlaySelectionFunction.endlessButtonPressed");
		Assert.Equal ("2.0.HintScene", scene);
		run ("wait 3");
		Assert.Equal ("2.2.EndlessScene", scene);
		Assert.Equal ("STAGE\n1", text ("stageLevel"));
	}

	[Fact]
	public void FirstLaunchOpensStageOneOnlyAndPagesTurnByButtonAndSwipe () {
		Host.start ();
		run ("click StartMenuFunction.playButtonPressed", "click PlaySelectionFunction.classicButtonPressed");
		Assert.Equal ("unlocked", find<Image> ("levelButton1").sprite.name);
		// A first launch opens only stage 1: button 2 is locked and its number is hidden.
		Assert.Equal ("locked", find<Image> ("levelButton2").sprite.name);
		Assert.False (shown ("levelText2"));
		// Pressing a locked stage leaves stage selection open.
		run ("click StageSceneButtons.loadClassicLevel 2");
		Assert.Equal ("1.3.StageSelection", scene);
		run ("click StageSceneButtons.nextPage");
		// The next page shows button 10 and hides button 1.
		Assert.True (shown ("levelButton10") && !shown ("levelButton1"));
		// From page 2, a swipe with x going from 300 to 100 turns back to page 1, and the opposite
		// swipe turns forward again.
		run ("swipe 300 0 100 0");
		Assert.Equal ("1", text ("pageNumber"));
		run ("swipe 100 0 300 0");
		Assert.Equal ("2", text ("pageNumber"));
		run ("click StageSceneButtons.loadClassicLevel 1");
		Assert.Equal ("2.0.HintScene", scene);
		// Stage 1's timer is set to 40 while the hint scene shows, and three seconds later the
		// stage opens.
		Assert.Equal (40, ClassicStatic.levelTimer);
		run ("wait 3");
		Assert.Equal ("2.1.ClassicScene", scene);
	}

	[Fact]
	public void SavedStarsPaintTheButtonsAndASaveAtStageTenOpensOnPageTwo () {
		// Entries run from stage 1 up: star counts for stages 1 to 9, 0 for the opened stage 10,
		// and -1 for locked stages.
		save ("LevelInformation.xml", new[] { 3, 2, 1, 3, 3, 2, 1, 1, 2, 0, -1, -1, -1, -1, -1, -1, -1, -1, 0 });
		Host.start ();
		run ("click StartMenuFunction.playButtonPressed", "click PlaySelectionFunction.classicButtonPressed");
		// maxLevel is 9, the index of the opened stage 10, whose button lies on page 2, so
		// selection opens there.
		Assert.Equal (9, LevelSaveLoad.maxLevel);
		Assert.Equal ("2", text ("pageNumber"));
		Assert.Equal ("unlocked", find<Image> ("levelButton10").sprite.name);
		Assert.False (shown ("levelText11"));
		run ("click StageSceneButtons.previousPage");
		Assert.Equal ("threeStars", find<Image> ("levelButton1").sprite.name);
		Assert.Equal ("twoStars", find<Image> ("levelButton2").sprite.name);
		// Saved stars 3, 2 and 1 choose the sprites threeStars, twoStars and oneStar.
		Assert.Equal ("oneStar", find<Image> ("levelButton3").sprite.name);
	}

	[Fact]
	public void WallpaperShopSellsFor750AppliesOwnedOnesAndTheNextBootShowsTheChoice () {
		save ("GameInformation.xml", 1600);
		Host.start ();
		// Wallpaper 3 costs 750, so 1600 − 750 = 850 points are left. It is applied at once as
		// wallpaper4 and its price turns to USE.
		run ("load 1.4.1.WallpaperShop", "click CosmesticScript.changeWallpaper 3");
		Assert.Equal ("USE", text ("priceList3"));
		Assert.Equal ("850", text ("yourPoint"));
		Assert.Equal ("wallpaper4", find<SpriteRenderer> ("Wallpaper").sprite.name);
		// Wallpaper 9 takes the points to 850 − 750 = 100. Wallpaper 10 is then refused, since 100
		// is less than 750, and keeps its price.
		run ("click CosmesticScript.changeWallpaper 9", "click CosmesticScript.changeWallpaper 10");
		Assert.Equal ("750", text ("priceList10"));
		Assert.Equal (100, saved<int> ("GameInformation.xml"));
		// Choosing owned wallpapers costs nothing and saves the last choice as the current paper.
		run ("click CosmesticScript.changeWallpaper 0", "click CosmesticScript.changeWallpaper 3");
		Assert.Equal (3, saved<int> ("currentPaper.xml"));
		int[] owned = saved<int[]> ("WallpaperStats.xml");
		Assert.Equal (new[] { 1, 1, 0 }, new[] { owned [3], owned [9], owned [10] });
		// The next boot shows the chosen wallpaper, and the shop shows wallpaper 9 as owned.
		Host.start ();
		Assert.Equal ("wallpaper4", find<SpriteRenderer> ("Wallpaper").sprite.name);
		run ("load 1.4.1.WallpaperShop");
		Assert.Equal ("USE", text ("priceList9"));
		Assert.Equal ("750", text ("priceList10"));
	}

	[Fact]
	public void WallpaperShopShowsOnePageOfThreeAndTurnsThemWrapping () {
		Host.start ();
		run ("load 1.4.1.WallpaperShop");
		Assert.True (shown ("page1") && !shown ("page2") && !shown ("page3"));
		run ("click CosmesticScript.previousPage");
		// Going back from page 1 wraps to page 3.
		Assert.True (shown ("page3") && !shown ("page1"));
		run ("swipe 300 0 100 0");
		// From page 3 the swipe lands on page 1.
		Assert.Equal ("1", text ("pageNumber"));
		run ("click CosmesticScript.nextPage", "click CosmesticScript.backButton");
		Assert.Equal ("1.4.ShopBomber", scene);
	}

	[Fact]
	public void ReturnSavesNumberedScreenshotsOnAnyScreen () {
		Host.start ();
		// Return saves a screenshot on both screens, with file names counting from 0.
		run ("key Return", "click StartMenuFunction.playButtonPressed", "key Return");
		Assert.True (File.Exists (Path.Combine (folder, "0.png")) && File.Exists (Path.Combine (folder, "1.png")));
	}

	[Fact]
	public void TheInterstitialLoadedAtBootShowsOnEachResultScreen () {
		StringWriter log = new StringWriter ();
		// Standard error is captured because the ad messages are only written there.
		System.Console.SetError (log);
		Host.start ();
		ClassicStatic.currentLevel = 1;
		run ("load 3.1.WinGameScene", "load 3.2.EndlessSceneEnding");
		// Standard error is restored with auto-flush on, so the rest of the run's output is not
		// kept in the StringWriter.
		System.Console.SetError (new StreamWriter (System.Console.OpenStandardError ()) { AutoFlush = true });
		// Splitting on the message gives one more piece than it has matches, so the message
		// appeared exactly twice: once on each result scene.
		Assert.Equal (2, log.ToString ().Split ("Interstitial ad interstitial shows").Length - 1);
	}

	[Fact]
	public void CopyXMLCopiesTheRecordAsWritten () {
		XMLInformation source = new XMLInformation { totalPoint = 7, wallpaper = 2 };
		// Every array gets non-default values, so a field that was skipped or left new would
		// differ from the source.
		for (int i = 0; i < 24; i++) {
			source.wallpaperStats [i] = 1;
			if (i < 18) source.levelStats [i] = 3;
			if (i < 8) source.powerUp [i] = 5;
			if (i < 5) source.highScores [i] = source.highScoreWaves [i] = 9;
		}
		XMLInformation copy = new XMLInformation ();
		copy.copyXML (source);
		Assert.Equal (7, copy.totalPoint);
		Assert.Equal (2, copy.wallpaper);
		Assert.Equal (source.powerUp, copy.powerUp);
		Assert.Equal (source.levelStats, copy.levelStats);
		Assert.Equal (source.highScores, copy.highScores);
		Assert.Equal (source.highScoreWaves, copy.highScoreWaves);
		Assert.Equal (source.wallpaperStats, copy.wallpaperStats);
	}
}

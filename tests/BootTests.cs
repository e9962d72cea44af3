/*
 * Each test drives the game from a fresh start through the boot, garage and town screens and
 * checks four things: what each frame draws, which level is loaded, how many interstitial ads have
 * been shown and what the seven-line options file holds.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void Boot_ShowsLoadingImageThenOpensGarageAndWritesDefaultOptions() {
		Play.New();
		Play.Do("frames 1");
		Assert.NotNull(Play.Drawn("loadENG"));
		Play.Do("frames 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Play.Drawn("Into town"));
		Assert.Equal(new[] { "3", "2", "0", "1", "1", "0", "0" }, File.ReadAllLines(Play.Save("option.solvaro")));
	}

	[Fact]
	public void Boot_RewritesAnOptionsFileThatIsNotSevenLines() {
		// The options file here holds four values rather than seven, and boot is expected to
		// replace it with a seven-line file; the test also expects bots to read 1 after the
		// rewrite.
		Play.New("5 4 1 3");
		Play.Do("frames 1");
		Assert.NotNull(Play.Drawn("loadENG"));
		Assert.Equal(7, File.ReadAllLines(Play.Save("option.solvaro")).Length);
		Assert.Equal(1, menuoptions.bots);
	}

	[Fact]
	public void IntoTown_ShowsWaitAndAnInterstitialThenTheLoadingScreenThenTheTown() {
		Play.Garage();
		Play.Do("click Day");
		Assert.NotNull(Play.Drawn("WAIT..."));
		Assert.NotNull(Play.Drawn("loadENG"));
		Assert.Equal(1, admob.Admob.Instance().interstitialsShown);
		Play.Do("frames 1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void IntoTown_WithoutAReadyAdWaitsASecondThenLoads() {
		Play.Garage();
		// Showing the interstitial before the click uses up the ready ad. WAIT... must then still
		// be on screen 45 frames after clicking Night, and level 3 must be loaded by frame 55,
		// with the ad count still 1.
		admob.Admob.Instance().showInterstitial();
		Play.Do("click Night", "frames 45");
		Assert.NotNull(Play.Drawn("WAIT..."));
		Play.Do("frames 10");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, admob.Admob.Instance().interstitialsShown);
	}

	[Fact]
	public void IntoTown_WithinTwoMinutesOfAnAdGoesStraightToLoading() {
		Play.Town();
		// Going back to the garage right after the town visit keeps the last ad recent, so
		// clicking Night draws no WAIT... screen and no second interstitial is counted.
		Play.Do("key Escape", "click Garage", "click Yes", "frames 2");
		Assert.Equal(1, Application.loadedLevel);
		Play.Do("frames 1", "click Night");
		Assert.Null(Play.Drawn("WAIT..."));
		Assert.NotNull(Play.Drawn("loadENG"));
		Play.Do("frames 1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, admob.Admob.Instance().interstitialsShown);
	}
}

/*
 * Checks the ad scripts in three scenes by sending engine commands and reading back component
 * fields and log lines: which provider AdsManager picks in each scene, how often the Chartboost
 * and Amazon scripts show interstitials, and what the ads screen's buttons do. Run clears the log
 * before its commands, so each returned string holds only that call's output.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
	/// <summary>
	/// Counts lines that equal the text exactly: it is escaped, anchored at both ends in multiline
	/// mode, and may end in a carriage return, so "ads" matches a line that is just "ads" and not
	/// one containing it.
	/// </summary>
	static int Count (string log, string line) => Regex.Matches (log, "^" + Regex.Escape (line) + "\r?$", RegexOptions.Multiline).Count;

	[Fact]
	public void TheFinalInterstitialGoesToTheSceneNetworkOnlyOnce ()
	{
		// Two ShowAds requests in the menu give one interstitial and one final-interstitial
		// warning.
		string log = Start ("menu", "frames 1", "send AdsManager ShowAds", "send AdsManager ShowAds");
		Assert.Equal ("google", Get<AdsManager> ("AdsManager").AdsType);
		Assert.Equal (1, Get<adsChartboost> ("adsChartboost").showNum);
		Assert.Equal (1, Count (log, "Warning: SHOW FINAL INTERSTETIAL"));

		// Loading the game scene switches the provider, and one request gives one show.
		Start ("game", "frames 1", "send AdsManager ShowAds");
		Assert.Equal ("amazon", Get<AdsManager> ("AdsManager").AdsType);
		Assert.Equal (1, Get<lanridorAmazon> ("lanridorAmazon").showNum);
	}

	[Fact]
	public void ChartboostShowsOneInterstitialAfterASecondThenEveryDelay ()
	{
		Engine.Load ("menu");
		adsChartboost ads = Get<adsChartboost> ("adsChartboost");
		// Set between loading and the first frame, so every frame run sees them.
		ads.showInGame = true;
		ads.ShowDelay = 2;
		string log = Run ("frames 60");
		Assert.Equal (0, Count (log, "ads"));

		// Adding to the earlier output keeps both runs in one string.
		log += Run ("frames 200");
		Assert.Equal (1, Count (log, "ads"));
		Assert.Equal (2, ads.showNum);
		// The log holds three Chartboost lines but only one "ads" line, and showNum reads 2.
		Assert.Equal (3, Count (log, "Chartboost interstitial at Default"));
	}

	[Fact]
	public void AmazonStartsWithItsBannerAndAnInterstitialAndShowsMoreOnRequest ()
	{
		// Two frames are enough for init, the ready warning and exactly one scaled banner.
		string log = Start ("game", "frames 2");
		Assert.Contains ("Amazon ads: init example-app-id for testing", log);
		Assert.Contains ("Warning: Amazon Ads API ready: stand-in", log);
		Assert.Equal (1, Count (log, "Amazon ads: banner E468X60 at TOP_CENTER, scaled"));

		// The first interstitial loads within 30 frames and is shown and dismissed within 120
		// more.
		log = Run ("frames 30");
		Assert.Contains ("Warning: Interstitial successfully loaded", log);
		log = Run ("frames 120");
		Assert.Contains ("Show interstetial", log);
		Assert.Contains ("Warning: Interstitial dismissed", log);

		lanridorAmazon amazon = Get<lanridorAmazon> ("lanridorAmazon");
		amazon.showInGame = true;
		amazon.ShowDelay = 1;
		// With showInGame on and ShowDelay 1, these 120 frames log one interstitial and no banner.
		log = Run ("frames 120");
		Assert.Equal (2, amazon.showNum);
		Assert.Equal (1, Count (log, "Amazon ads: interstitial shown"));
		Assert.DoesNotContain ("banner", log);
	}

	[Fact]
	public void TheTestScreenButtonsDoWhatTheySayAndOnlyOneInterstitialButtonWorks ()
	{
		// Showing before anything is cached dismisses nothing.
		string log = Start ("ads", "frames 1", "click Init", "frames 1", "click Show cached interstitial", "frames 1");
		Assert.Contains ("Warning: Amazon Ads API ready: stand-in", log);
		Assert.DoesNotContain ("dismissed", log);

		// A second cache request loads nothing new.
		log = Run ("click Cache an interstitial", "frames 1", "click Cache an interstitial", "frames 1");
		Assert.Equal (1, Count (log, "Warning: Interstitial successfully loaded"));

		log = Run ("click Show cached interstitial", "frames 1", "click Create 300x250 banner, top-center", "frames 1");
		Assert.Contains ("Warning: Interstitial dismissed", log);
		Assert.Contains ("Amazon ads: banner E300X250 at TOP_CENTER", log);
	}
}

/*
 * Tests the ad flow in two hosts. The cockpit example's Ads scene is driven by taps, with checks
 * on the printed "AD:" lines, the promotion log that reaches the server and the rewarded-video
 * event. In the game, a new-game interstitial blocks input until it closes, the banner then shows
 * the play-area height, a video adds a life, and ads-free mode shows nothing. One test plants a
 * POP row and checks on which taps the cross-promotion canvas appears and that its texture is
 * released.
 */
using System;
using System.IO;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAYosh;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class AdsTests
{

	/// <summary>
	/// Starts the cockpit host, waits for its main menu, then opens the Ads scene.
	/// </summary>
	static void StartAdsScene()
	{
		TestHost.Start("cockpit");
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene");
		TestHost.Run("tap MainMenuScene/Ads");
	}


	[Fact]
	public void C7_InterstitialLeavesAPromotionLogThenBannerOnOffThenRewardedVideo()
	{
		StartAdsScene();
		bool rewarded = false;
		AdsManagerEventHandler.RewardedVideoFinishedWithRewardEvent += r => rewarded = r;
		// The banner is tapped twice to show it and then hide it. The assertion below needs these
		// two lines to be adjacent in the output.
		string said = Said("tap AdsScene/ShowAd", "wait 1", "tap AdsScene/Banner", "tap AdsScene/Banner", "tap AdsScene/RewardedVideo");
		Assert.Contains("AD: interstitial shown", said);
		Assert.Contains("AD: interstitial dismissed", said);
		Assert.Contains("logs arrived from user 1 for game 1 (promotionsLogs)", said);
		Assert.Contains("AD: banner shown\nAD: banner hidden", said);
		Assert.True(rewarded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void G14_NewGameInterstitialBlocksClicksThenBannerKeepsItsRoomAndAVideoGivesALife()
	{
		StartMain();
		var block = Host.Find("Main/WaitForAd");
		Host.Tap(Host.Find("Main/Menu/Home/Play"));
		// While the interstitial is up, the WaitForAd blocker is active, and the restart tap below
		// must not open the dialog.
		Assert.True(block.activeSelf);
		TestHost.Run("tap Main/Game/Restart");
		Assert.False(Host.Find("Main/Game/RestartDialog").activeSelf);
		TestHost.Until(() => !block.activeSelf);
		// Once the ad closes, the banner text reports the play-area height that is left beside it.
		Assert.Equal("AD BANNER, play area 1820 high", Host.Find("Main/Banner").GetComponent<Text>().text);

		// After a game over, the Video button should grant a life, which shows as a trailing "+"
		// on the lives text.
		TestHost.Run("tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes", "tap Main/Game/GameOver/Video");
		Assert.EndsWith("+", Host.Find("Main/Game/GameOver/Lives/LivesContainer").GetComponent<Text>().text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void APopFollowsItsIntervalsAndWithAdsOffShowsTheCachedCrossPromotion()
	{
		StartAdsScene();
		// Clears the POP rows loaded from the server and inserts one POP whose start interval and
		// interval are both 2.
		Yosh.Instance.DeleteAll<POPProperties>(null);
		Yosh.Instance.InsertSync(new POPProperties { POPName = "G", POPId = 1, StartInterval = 2, Interval = 2, ResetOnLaunch = 1, CrossPromotions = 1 }, null);
		string shown = "";
		// With intervals of 2, only the second and fourth ShowAd taps bring up the
		// cross-promotion, which gives "-C-C". A dash means that no canvas or no sprite was found.
		for (int i = 0; i < 4; i++)
		{
			TestHost.Run("tap AdsScene/ShowAd");
			var image = Host.Find("CPCanvas(Clone)/CP Image");
			shown += image != null && image.GetComponent<Image>().sprite != null ? "C" : "-";
			var texture = image?.GetComponent<Image>().sprite?.texture;
			// The cancel tap closes the canvas. The texture read just before must then compare
			// equal to null, since it was destroyed with the canvas.
			if (image != null) TestHost.Run("tap CPCanvas(Clone) CPCancelClicked");
			Assert.True(texture == null); // released with the canvas
		}
		Assert.Equal("-C-C", shown);
		Assert.Null(Host.Find("CPCanvas(Clone)"));
	}

	[Fact]
	public void AdsFreeShowsNothing()
	{
		StartMain();
		// Once ads-free is acquired, starting and restarting a game must print no "AD:" line,
		// offer no rewarded video and leave the banner empty.
		Cockpit.AdsFreeAcquired();
		string said = Said("tap Main/Menu/Home/Play", "tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes");
		Assert.DoesNotContain("AD:", said);
		Assert.False(AdsManager.Instance.HasRewardedVideo());
		Assert.False(Host.Find("Main/Game/GameOver/Video").activeSelf);
		Assert.Equal("", Host.Find("Main/Banner").GetComponent<Text>().text);
	}
}

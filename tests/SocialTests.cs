/*
 * Drives the game and the cockpit debug scenes through the TestHost helpers. It covers tilt
 * rotation and its achievement, the settings toggles, game-over sharing and score posting, the
 * rate-us prompt, and each debug screen. Said captures what the run prints for a list of steps,
 * and most assertions look for expected lines in that output. Shown gives an object's displayed
 * state as text, for example the ring's angle.
 */
using System;
using System.IO;
using System.Linq;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class SocialTests
{
	static GameManager Gm => GameManager.instance;
	/// <summary>
	/// The ring shows its rotation as text, such as "90 degrees".
	/// </summary>
	static string Ring => Shown("Main/Game/Ring");



	/// <summary>
	/// The callback runs after the cockpit starts and before the main menu is ready. Then the named
	/// debug button is tapped.
	/// </summary>
	static void OpenDebug(string button, Action beforeMenu = null)
	{
		TestHost.Start("cockpit");
		beforeMenu?.Invoke();
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 600);
		TestHost.Run("tap MainMenuScene/" + button);
	}

	// Tilts the device once around (the board follows), then back upright: the board punches back.
	static void Swing() => TestHost.Run("tilt 1 0 0", "tilt 0 1 0", "tilt -1 0 0", "tilt -0.17 -0.98 0", "wait 1");

	[Fact]
	public void G12_SettingsToggleSoundColoursAndGyroAndShowTheLeaderboard()
	{
		StartMain();
		TestHost.Run("tap Main/Menu/Home/Play", "wait 1", "tilt 1 0 0");
		// One tilt turns the ring a quarter.
		Assert.Equal("90 degrees", Ring);
		Swing();
		Swing();
		// After two full swings the ring is upright again, and the test expects no achievement
		// yet.
		Assert.Equal("0 degrees", Ring);
		Assert.False(AchievementManager.Get(AchievementManager.ActionEvents.Rotate720).Achieved());
		Swing();
		// The third swing completes the turns that unlock the rotation achievement.
		Assert.True(AchievementManager.Get(AchievementManager.ActionEvents.Rotate720).Achieved());
		Color before = Gm.innerRing[0].background.color;

		TestHost.Run("tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes", "tap Main/Game/GameOver/Menu", "tap Main/Menu/Tabs/Settings");
		Assert.Equal(new[] { "on", "off", "on" }, new[] { "Sound", "Colorblind", "Gyro" }.Select(t => Shown("Main/Menu/Settings/" + t + "/Inner")));
		TestHost.Run("tap Main/Menu/Settings/Sound", "tap Main/Menu/Settings/Colorblind", "tap Main/Menu/Settings/Gyro");
		Assert.Equal("off", Shown("Main/Menu/Settings/Sound/Inner"));
		Assert.Equal("off", Shown("Music"));
		Assert.Equal("on", Shown("Main/Menu/Settings/Colorblind/Inner"));
		// Colourblind mode swaps each orb colour for the one at the same index in the colourblind
		// palette.
		Assert.Equal(Gm.marbleColorblind[Array.IndexOf(Gm.marbleColors, before)], Gm.innerRing[0].background.color);
		// With the gyro turned off, its overlay hides and a later tilt leaves the ring at 0
		// degrees.
		Assert.False(GyroRotate.gyroMode || Host.Find("Main/Gyro").activeSelf);
		TestHost.Run("tap Main/Menu/Settings/Sound");
		// Turning sound back on starts the menu music again.
		Assert.Equal("menu", Shown("Music"));

		Assert.Contains("LEADERBOARD [Classic leaderboard ID] (AllTime)", Said("tap Main/Menu/Settings/Leaderboard", "wait 1"));
		TestHost.Run("tap Main/Menu/Home/Play", "wait 1", "tilt 1 0 0");
		Assert.Equal("0 degrees", Ring);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void G15_GameOverPostsTheScoreSharesItShowsTheLeaderboardAndAsksForARating()
	{
		StartMain();
		ExtendedPlayerPrefs.SetInt("bestscore", 10);
		// A game over with the video for a life, then one with the lower share button in its place.
		TestHost.Run("tap Main/Menu/Home/Play", "tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes", "tap Main/Game/GameOver/Video",
			"tap Main/Game/GameOver/Replay", "tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes", "tap Main/Game/GameOver/Menu");
		// The counter is set one below the interval, so the next game over shows the rate prompt.
		CockpitPrefs.RateUsCounter = RateUs.Properties.Interval - 1;
		TestHost.Run("tap Main/Menu/Home/Play", "wait 1");
		int[] colors = { 3, 3, 0, 1, 2, 4, 5, 0, 1, 3, 2, 4 };
		for (int i = 0; i < 12; i++)
			Gm.innerRing[i].Init(colors[i], i == 9 ? 3 : 1, i);
		TestHost.Run("drag Main/Game/Ring/Marble9 Main/Game/Ring/Target0");
		TestHost.Until(() => Gm.scoreText.text == "30" && !GameManager.animated);

		string over = Said("tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes");
		Assert.Contains("ALERT: Rate Enso", over);
		// The game over posts the score, 30, to the classic leaderboard.
		Assert.Equal("[Classic leaderboard ID]|30", GameServicesPrefs.GetScore("[Classic leaderboard ID]"));
		// The first answer on the rate alert opens the store page and sets the flag, so the prompt
		// is not shown again.
		Assert.Contains("OpenURL: market://details?id=com.example.enso", Said("answer 0"));
		Assert.True(CockpitPrefs.RateUsAlreadyRatedOrDeclined);

		Assert.False(Host.Find("Main/Game/GameOver/Share").activeSelf); // the earlier game's lower share button
		// The share text carries the score, and the saved screenshot is attached as a stream.
		string share = Said("tap Main/Game/GameOver/ShareBest");
		Assert.Contains("EXTRA_TEXT, My score in Classic Mode is 30!", share);
		Assert.Contains("EXTRA_STREAM", share); // the image saved on the disk is attached

		TestHost.Run("tap Main/Game/GameOver/Menu", "tap Main/Menu/Tabs/Settings");
		// The leaderboard now lists the local player's 30.
		Assert.Contains("LEADERBOARD [Classic leaderboard ID] (AllTime): 1. Local Player 30", Said("tap Main/Menu/Settings/Leaderboard", "wait 1"));

		// Unlocking the achievement directly makes its badge shareable from the details panel.
		AchievementManager.Get(AchievementManager.ActionEvents.Combo3).Achieve();
		TestHost.Run("key escape", "tap Main/Menu/Tabs/Achievements", "tap Main/Menu/Achievements/Badges/Combo3");
		Assert.Contains("EXTRA_TEXT, Achievement unlocked: Combo x3!", Said("tap Main/Menu/Achievements/Details/Share"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void C2_InfoShowsTheGameDeviceAndUser()
	{
		OpenDebug("Info");
		TestHost.Until(() => Shown("InfoScene/User") != "", 60);
		// The info screen fills in after the user is known, so the test first waits for the user
		// line.
		Assert.Equal("Id=1, Platform=android", Shown("InfoScene/Game"));
		Assert.StartsWith("DeviceIdentifier=" + SystemInfo.deviceUniqueIdentifier, Shown("InfoScene/Device"));
		Assert.Equal("Id=1", Shown("InfoScene/User"));
	}

	[Fact]
	public void C3_LogsShowTheLoginAndPromotionLogsNotSentYet()
	{
		// The first run keeps the promotions. The second run starts from that save with the server
		// stopped, so the logs stay unsent and can still be seen on the logs screen.
		string data = TestHost.Start("cockpit"); // a first run keeps the promotions
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 600);
		TestHost.Start("cockpit", data);
		App.Server.Stop();
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 600);
		TestHost.Run("tap MainMenuScene/Ads", "tap AdsScene/ShowAd", "wait 1", "tap AdsScene/Back", "tap MainMenuScene/Logs");
		Assert.StartsWith("---  timestamp=", Shown("LogsScene/LoginLogs"));
		// Showing an ad adds a promotion log entry.
		Assert.Contains("pointOfPromotionName=G", Shown("LogsScene/PromotionLogs"));
	}

	[Fact]
	public void C4_PrefsListsTheStoredPrefsUntilClearDataEmptiesThem()
	{
		OpenDebug("Prefs");
		Assert.Contains("cockpit_user_id = 1", Shown("PrefsScene/Prefs"));
		// Clearing data also resets the achievements on the game service, and the prefs list then
		// shows Empty.
		Assert.Contains("GameCenter: reset all achievements", Said("tap PrefsScene/ClearData"));
		TestHost.Run("tap PrefsScene/Back", "tap MainMenuScene/Prefs");
		Assert.Equal("Empty", Shown("PrefsScene/Prefs"));
	}

	[Fact]
	public void C5_SessionShowsTimesAndTotals()
	{
		TestHost.Start("cockpit");
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 600);
		TestHost.Run("pause", "wait 2", "resume", "tap MainMenuScene/Session");
		Assert.Equal("1", Shown("SessionScene/TotalSessionsPlayed"));
		// A pause followed by a resume counts as one session and records a pause time.
		Assert.NotEqual("0", Shown("SessionScene/LastPauseTime"));
	}

	[Fact]
	public void C6_RateUsCounterAndFlagFollowActivate()
	{
		OpenDebug("RateUs");
		// Each activation raises the counter, and the third one shows the rate alert.
		TestHost.Run("tap RateUsScene/Activate", "tap RateUsScene/Activate");
		Assert.Equal(("2", "False"), (Shown("RateUsScene/Counter"), Shown("RateUsScene/RatedOrDeclined")));
		Assert.Contains("ALERT: Rate Enso", Said("tap RateUsScene/Activate"));
		// Closing the alert without an answer puts the counter back to 0 and leaves the flag
		// unset.
		TestHost.Run("answer 5"); // closed unanswered: asks again after another interval
		Assert.Equal(("0", "False"), (Shown("RateUsScene/Counter"), Shown("RateUsScene/RatedOrDeclined")));
		// Answering with the second button sets rated-or-declined, and later activations leave the
		// counter at 0.
		TestHost.Run("tap RateUsScene/Activate", "tap RateUsScene/Activate", "tap RateUsScene/Activate", "answer 1", "tap RateUsScene/Activate");
		Assert.Equal(("0", "True"), (Shown("RateUsScene/Counter"), Shown("RateUsScene/RatedOrDeclined")));
	}

	[Fact]
	public void C9_ButtonsPostMailInviteRankShareOpenAndRateButOfflineShowTheDialog()
	{
		OpenDebug("Buttons");
		string said = Said("tap ButtonsScriptsScene/Facebook", "tap ButtonsScriptsScene/Feedback", "tap ButtonsScriptsScene/Invite",
			"tap ButtonsScriptsScene/Leaderboard", "tap ButtonsScriptsScene/Share", "tap ButtonsScriptsScene/OpenGame");
		Assert.Contains("FACEBOOK: post \"I'm playing Enso!\"", said);
		Assert.Contains("OpenURL: mailto:feedback@brightleaf.example?subject=", said);
		Assert.Contains("EXTRA_TEXT, #Enso by Brightleaf Games\nhttp://links.example/Ensoa", said);
		Assert.Contains("LEADERBOARD [Classic leaderboard ID] (AllTime): no scores yet", said);
		Assert.Contains("EXTRA_TEXT, #Enso by Brightleaf Studio", said);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.skyhop", said);
		// Leaving the app for these actions sets this flag.
		Assert.True(CockpitPrefs.OutFromAppForActions);

		int closed = 0;
		// The handler counts each closed offline dialog; six buttons close six dialogs.
		BaseInternetButtonScript.NoConnectivityDialogClosed += () => closed++;
		TestHost.Run("offline");
		foreach (string button in new[] { "Facebook", "Feedback", "Invite", "Leaderboard", "Share", "OpenGame" })
		{
			Assert.Contains("ALERT: No Internet Connection", Said("tap ButtonsScriptsScene/" + button));
			TestHost.Run("answer 0");
		}
		Assert.Equal(6, closed);
		TestHost.Run("tap ButtonsScriptsScene/RateUs");
		// The rate button only raises the counter here; offline, it shows no dialog.
		Assert.Equal(1, CockpitPrefs.RateUsCounter);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void C10_EachDebugScreenOpensFromTheMenuAndBackOrEscapeReturns()
	{
		TestHost.Start("cockpit");
		TestHost.Until(() => Host.CurrentScene == "MainMenuScene", 600);
		string[] buttons = { "Ads", "IAP", "Info", "Logs", "Prefs", "RateUs", "Session", "Buttons" };
		string[] scenes = { "AdsScene", "IAPScene", "InfoScene", "LogsScene", "PrefsScene", "RateUsScene", "SessionScene", "ButtonsScriptsScene" };
		for (int i = 0; i < buttons.Length; i++)
		{
			TestHost.Run("tap MainMenuScene/" + buttons[i]);
			Assert.Equal(scenes[i], Host.CurrentScene);
			// Even indices leave by the Back button and odd ones by the escape key, so both ways
			// are tried on alternate screens.
			TestHost.Run(i % 2 == 0 ? "tap " + scenes[i] + "/Back" : "key escape");
			Assert.Equal("MainMenuScene", Host.CurrentScene);
		}
		Assert.Empty(Host.Exceptions);
	}
}

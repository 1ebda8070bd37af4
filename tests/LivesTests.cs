/*
 * Drives the running game through the TestHost helpers to check the lives system: how games spend
 * lives, the countdown to the next life, the free and paid refills, and endless plays. Most tests
 * keep the saved data string that Start returns and pass it to a later Start. This makes a restart
 * that keeps the same save, after LivesPrefs has rewritten the stored exit time, so refills can be
 * checked over hours without waiting. LivesFactory.Get returns the manager whose counts every
 * assertion reads.
 */
using System;
using System.Globalization;
using System.IO;
using QUADETRA.Lives;
using UnityEngine.Hosting;
using Xunit;
using static TestHost;

public class LivesTests
{

	/// <summary>
	/// Each pass starts a game, ends it at once through the restart dialog and goes back to the
	/// menu. So n passes spend n lives, unless lives are endless.
	/// </summary>
	static void PlayClassicGames(int n)
	{
		for (int i = 0; i < n; i++)
			TestHost.Run("tap Main/Menu/Home/Play", "tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes", "tap Main/Game/GameOver/Menu");
	}

	[Fact]
	public void FiveGamesUseTheLivesThenOneFreeRefillAndThePaidOneIsRefused()
	{
		TestHost.Start("game");
		TestHost.Until(() => Host.Find("Main/Menu/Home")?.activeInHierarchy == true);
		Host.Frames(2);
		// Five X marks mean five full lives.
		Assert.Equal("X X X X X", Shown("Main/Menu/Home/Lives/LivesContainer"));
		PlayClassicGames(5);
		// With no life left, Play opens the NoLife popup instead of a game, and that popup's own
		// Play button stays hidden.
		TestHost.Run("tap Main/Menu/Home/Play");
		Assert.Equal("Refill lives: FREE", Shown("Main/Menu/NoLife/RefillTitle"));
		Assert.False(Host.Find("Main/Menu/NoLife/Play").activeSelf);
		string left = Shown("Main/Menu/Home/Lives/DisplayText");
		Assert.StartsWith("Next life in 19:", left);
		// Every slot is now empty, and the first slot shows its refill progress as a percentage.
		Assert.StartsWith("1% . . . .", Shown("Main/Menu/Home/Lives/LivesContainer"));
		// Said returns what the run prints while it performs the steps. Pausing schedules a
		// notification, and the time spent paused changes the countdown text checked next.
		Assert.Contains("NOTIFICATION scheduled in 59", Said("pause", "resume"));
		Assert.NotEqual(left, Shown("Main/Menu/Home/Lives/DisplayText"));

		// The first refill is free and fills all five slots. The next offer has a price, and when
		// the store is unpaid the lives stay at zero.
		TestHost.Run("tap Main/Menu/NoLife/Refill");
		Assert.Equal("X X X X X", Shown("Main/Menu/Home/Lives/LivesContainer"));
		PlayClassicGames(5);
		TestHost.Run("tap Main/Menu/Home/Play", "tap Main/Menu/NoLife/Refill");
		Assert.Equal("Refill lives: $0.99", Shown("Main/Menu/NoLife/RefillTitle"));
		Assert.Equal(0, LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LivesKeepTheirSizeOnAScaledCanvas()
	{
		StartMain();
		// The assertion below expects each life icon to keep a local scale of one under this
		// half-scaled root.
		Host.Find("Main").transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1); // a canvas scaled to the screen
		TestHost.Run("tap Main/Menu/Home/Play", "tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes");
		Assert.All(Host.Find("Main/Game/GameOver/Lives/LivesContainer").GetComponentsInChildren<LivesLife>(true),
			life => Assert.Equal(UnityEngine.Vector3.one, life.transform.localScale));
	}

	[Fact]
	public void EndlessPlaysUseNoLife()
	{
		TestHost.Start("game");
		TestHost.Until(() => Host.Find("Main/Menu/Home")?.activeInHierarchy == true);
		// With endless plays, six games in a row leave all five lives in place.
		GameSceneManager.GetInfiniteLife();
		PlayClassicGames(6);
		Assert.Equal(5, LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives());
	}

	[Fact]
	public void LivesCountDownAndComeBackAcrossARestartFromTheStoredExitTime()
	{
		string data = TestHost.Start("game");
		LivesManager lives = LivesFactory.Get(LivesIdentifiers.Main);
		// The factory hands back the same manager for the same identifier.
		Assert.Same(lives, LivesFactory.Get(LivesIdentifiers.Main));
		Assert.Equal("Lives are full", lives.MessageToDisplay());
		for (int i = 0; i < 5; i++)
			lives.ConsumeLives(1);
		Assert.False(lives.CanConsumeLives());
		// Five missing lives take 6000 s, so one life takes 1200 s, shown as 20:00.
		Assert.Equal(6000f, lives.GetTimeToFullLivesInSeconds(), 1);
		Assert.Equal("Next life in 20:00", lives.MessageToDisplay());
		Host.Wait(1.5f);
		// 1.5 s later, 1198.5 s remain and the expected text is 19:59. The fill is 1.5 / 1200 =
		// 0.00125 of the next life, inside the checked range.
		Assert.Equal("Next life in 19:59", lives.MessageToDisplay());
		Assert.InRange(lives.GetPercentageToNextLife().fillLifePercentage, 0.001f, 0.002f);

		// The device's language changes between the exit and the next start.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		// The exit time is written under one culture and read back under another. 2500 s away
		// earns 2 lives (2400 s) and runs 100 s into the third, leaving 1100 s, shown as 18:20.
		new LivesPrefs("Main").ExitTime = DateTime.Now.AddSeconds(-2500);
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			TestHost.Start("game", data);
			lives = LivesFactory.Get(LivesIdentifiers.Main);
			Assert.Equal(2, lives.GetCurrentLives());
			Assert.StartsWith("Next life in 18:", lives.MessageToDisplay());
		}
		finally { CultureInfo.CurrentCulture = culture; }

		// A day away is long enough to refill all five lives.
		new LivesPrefs("Main").ExitTime = DateTime.Now.AddDays(-1);
		TestHost.Start("game", data);
		Assert.Equal(5, LivesFactory.Get(LivesIdentifiers.Main).GetCurrentLives());
	}

	[Fact]
	public void OneFreeRefillThenTheExtraLifeSlotWaitsItsTime()
	{
		string data = TestHost.Start("game");
		LivesManager lives = LivesFactory.Get(LivesIdentifiers.Main);
		lives.ConsumeLives(5);
		Assert.True(lives.HasFreeRefills());
		lives.ConsumeFreeRefill();
		Assert.Equal(5, lives.GetCurrentLives());
		Assert.Equal(0f, lives.GetTimeToFullLivesInSeconds());
		Assert.False(lives.HasFreeRefills());

		lives.ConsumeLives(5);
		// The extra life fills one slot beyond the empty ones, so exactly one more game can be
		// played, and a second extra life is refused.
		lives.AddExtraLife();
		Assert.True(lives.CanConsumeLives());
		lives.ConsumeLives(1);
		Assert.False(lives.CanConsumeLives());
		Assert.False(lives.CanAddExtraLife());

		// Being away 1801 s lets the extra-life slot open again on the next start, while the free
		// refill stays spent.
		new LivesPrefs("Main").ExitTime = DateTime.Now.AddSeconds(-1801);
		TestHost.Start("game", data);
		lives = LivesFactory.Get(LivesIdentifiers.Main);
		Assert.True(lives.CanAddExtraLife());
		Assert.False(lives.HasFreeRefills());
	}
}

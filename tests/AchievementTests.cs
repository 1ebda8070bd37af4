/*
 * Drives the game through TestHost and checks achievements from unlock to reward. One test plays
 * the first launch, then checks that progress made before sign-in reaches the local social
 * platform and that a staged three-marble combo raises the achievement banner. It then collects
 * the combo reward from the menu and checks the AddMoves powerup count. The other test calls
 * AchievementManager directly and restarts on the same data folder to show that unlocks, progress
 * and collected rewards are saved. Both end by checking that the host recorded no exceptions.
 */
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.SocialPlatforms;
using Xunit;
using static AchievementManager;
using static TestHost;

public class AchievementTests
{
	/// <summary>
	/// Passing the returned data folder to a later call restarts the game on the same saved state.
	/// Each call waits until the Main scene is loaded and the menu is on its home page, so the taps
	/// that follow find the menu ready.
	/// </summary>
	static string StartMain(string data = null)
	{
		data = TestHost.Start("game", data);
		TestHost.Until(() => Host.CurrentScene == "Main" && MenuManager.IsHome());
		return data;
	}

	/// <summary>
	/// Reads activeInHierarchy, so a node under an inactive parent also counts as off.
	/// </summary>
	static bool On(string path) => Host.Find(path).activeInHierarchy;
	/// <summary>
	/// Total uses of the AddMoves powerup, which the Combo3 reward is expected to raise by one.
	/// </summary>
	static int Uses => Host.Find("Main/Game/Powerups/Buttons/AddMoves").GetComponent<Powerup>().usesTotal;

	[Fact]
	public void AComboOfThreeUnlocksWaitsOnTheMenuShowsItsDetailsAndIsCollected()
	{
		TutorialTests.StartFirstLaunch();
		Get(ProgressEvents.HighestScore1).Update(50); // progress made before the sign-in
		TutorialTests.PlayToTheWelcome(); // the intro signs in to game services, which get the progress
		var services = (Local)Social.Active;
		// Progress is forwarded only after the intro signs in, so this waits, with a limit of 30,
		// for exactly one report.
		TestHost.Until(() => services.progress.Count == 1, 30);
		// Score 50 against the target of 200 named in the hint below is reported as 50 / 200 = 25
		// percent.
		Assert.Equal(25, services.progress["[HighestScore1 achievement ID]"]);
		TestHost.Run("tap Main/Game/Welcome", "wait 1");
		// The green 3 lands on slot 8 beside two greens; closing up joins three blues, then three oranges.
		int[] colors = { 0, 5, 2, 1, 4, 3, 4, 3, 3, 4, 1, 1 };
		// Overwrites the inner ring with a fixed layout so that the drag gives a known combo. Only
		// slot 5 gets 3 as its second argument, and it is the marble dragged next.
		for (int i = 0; i < 12; i++)
			GameManager.instance.innerRing[i].Init(colors[i], i == 5 ? 3 : 1, i);
		TestHost.Run("drag Main/Game/Ring/Marble5 Main/Game/Ring/Target8");
		TestHost.Until(() => On("Main/NewAchievement"));
		Assert.Equal("Combo x3", Shown("Main/NewAchievement/Title"));
		Assert.Equal(100, services.progress["[Combo3 achievement ID]"]); // signed in: sent at once
		TestHost.Until(() => !GameManager.animated);

		// Restarting and confirming ends the game, and the game-over Menu button returns to the
		// menu, where the Achievements tab should show its New badge.
		TestHost.Run("tap Main/Game/Restart", "tap Main/Game/RestartDialog/Yes", "tap Main/Game/GameOver/Menu");
		Assert.True(On("Main/Menu/Tabs/Achievements/New"));
		TestHost.Run("tap Main/Menu/Tabs/Achievements", "tap Main/Menu/Achievements/Badges/HighestScore1");
		Assert.Equal("Reach a best score of 200 in classic mode.", Shown("Main/Menu/Achievements/Details/Hint"));
		Assert.Matches("^[1-9][0-9]* / 200$", Shown("Main/Menu/Achievements/Details/Progress"));
		Assert.False(On("Main/Menu/Achievements/Details/Share"));
		TestHost.Run("tap Main/Menu/Achievements/Details", "tap Main/Menu/Achievements/Badges/Combo3");
		Assert.Equal("Combo x3", Shown("Main/Menu/Achievements/Details/Title"));
		Assert.True(On("Main/Menu/Achievements/Details/Share"));
		Assert.False(On("Main/Menu/Achievements/Details/Progress"));

		// Counted before collecting, so the assertion below sees exactly one added use.
		int uses = Uses;
		TestHost.Run("key escape", "tap Main/Menu/Achievements/Badges/Combo3/Collect");
		Assert.False(On("Main/Menu/Achievements/Details"));
		Assert.True(On("Main/Menu/Achievements/Badges/Combo3/Reward"));
		Assert.False(On("Main/Menu/Achievements/Badges/Combo3/Collect"));
		Assert.False(On("Main/Menu/Tabs/Achievements/New"));
		Assert.Equal(uses + 1, Uses);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnAchievementUnlocksOnceCountsToItsTargetAndIsKeptAcrossRestarts()
	{
		string data = StartMain();
		// The second Achieve must not queue the reward again, so a single entry is expected.
		Get(ActionEvents.Combo3).Achieve();
		Get(ActionEvents.Combo3).Achieve();
		Assert.Single(waitingToCollect);
		// An increase of 24 stays short of the target. After the restart, one more reaches it and
		// queues a second reward.
		Get(ProgressEvents.PointsSpent).Increase(24);
		Assert.False(Get(ProgressEvents.PointsSpent).Achieved());

		// Same data folder, so the Combo3 unlock and the 24 points must have been saved.
		StartMain(data);
		Assert.True(On("Main/Menu/Tabs/Achievements/New"));
		Get(ProgressEvents.PointsSpent).Increase(1);
		Assert.Equal(2, waitingToCollect.Count);
		TestHost.Run("tap Main/Menu/Tabs/Achievements", "tap Main/Menu/Achievements/Badges/Combo3/Collect");
		Assert.Single(waitingToCollect);

		// After the Combo3 reward was collected and saved, achieving it again queues nothing, but
		// it still reads as achieved.
		StartMain(data);
		Get(ActionEvents.Combo3).Achieve();
		Assert.Single(waitingToCollect);
		Assert.True(Get(ActionEvents.Combo3).Achieved());
		Assert.Empty(Host.Exceptions);
	}
}

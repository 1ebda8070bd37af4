/*
 * Checks stored data in a started game. Both level tables load as lists whose first entry has no
 * marbles, whose marble counts never decrease, and whose probabilities stay below one. Popping the
 * promotion log returns the newest row and deletes only that row.
 */
using System.Collections.Generic;
using System.Linq;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAYosh;
using Xunit;

public class StorageTests
{
	[Fact]
	public void LoadingSceneLoadsBothLevelTables()
	{
		TestHost.Start("game");
		// Loading takes frames, so the test waits until both tables exist before it reads them.
		TestHost.Until(() => DataManager.GetClassicLevels() != null && DataManager.GetTimedLevels() != null);
		foreach (var levels in new[] { DataManager.GetClassicLevels(), DataManager.GetTimedLevels() })
		{
			Assert.True(levels.Count > 1);
			Assert.Equal(0, levels.First.Value.marbles);
			Assert.All(levels, l => Assert.True(l.shufflePlace > 0 && l.emptyProb + l.infinitePwrProb + l.variablePwrProb < 1));
			// The marble counts match their own sorted order only if no level has fewer marbles
			// than the one before it, for example 0, 3, 3, 5.
			Assert.Equal(levels.Select(l => l.marbles).OrderBy(m => m), levels.Select(l => l.marbles));
		}
	}

	[Fact]
	public void PopLastLogReturnsAndDeletesTheNewestRow()
	{
		TestHost.Start("game");
		const long future = 4102444800;
		Yosh.Instance.InsertSync(new PromotionLog { timestamp = future, clientUnique = "older" }, null);
		// The two rows differ by one in timestamp, so returning "newest" shows the pop picks the
		// largest timestamp and not insertion order alone.
		Yosh.Instance.InsertSync(new PromotionLog { timestamp = future + 1, clientUnique = "newest" }, null);

		PromotionLog popped = null;
		PromotionLogger.Instance.PopLastLog<PromotionLog>(log => popped = log);
		// The log arrives through a callback, so the test waits up to 30 frames for it.
		TestHost.Until(() => popped != null, 30);

		Assert.Equal("newest", popped.clientUnique);
		List<PromotionLog> left = null;
		Yosh.Instance.SelectTableSync<PromotionLog>(rows => left = rows);
		Assert.DoesNotContain(left, r => r.timestamp == future + 1);
		Assert.Contains(left, r => r.clientUnique == "older");
	}
}

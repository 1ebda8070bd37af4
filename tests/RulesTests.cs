/*
 * Checks MarbleLogic.isFinished on hand-built rings. Ring makes one MarbleLogic per tuple with its
 * index as the place, and the second argument lists the orbs whose moves are tried.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RulesTests
{
	static MarbleLogic[] Ring(params (int color, int jump)[] orbs)
	{
		return orbs.Select((o, i) => { var m = new MarbleLogic(); m.Init(o.color, o.jump, i); return m; }).ToArray();
	}

	[Fact]
	public void GameIsOverOnlyWhenNoMoveCanMakeARun()
	{
		// Colours 0 0 1 0 ... : the orb at 3 jumping back one lands beside the two 0s.
		var ring = Ring((0, 0), (0, 0), (1, 0), (0, 1), (2, 0), (3, 0), (1, 0), (2, 0), (3, 0), (1, 0), (2, 0), (3, 0));
		Assert.False(MarbleLogic.isFinished(ring, new List<MarbleLogic> { ring[3] }));

		// Colours repeat 0 1 2 3, so no move from the jumping orb at slot 11 can join three of a
		// kind.
		var stuck = Ring((0, 0), (1, 0), (2, 0), (3, 0), (0, 0), (1, 0), (2, 0), (3, 0), (0, 0), (1, 0), (2, 0), (3, 1));
		Assert.True(MarbleLogic.isFinished(stuck, new List<MarbleLogic> { stuck[11] }));
		Assert.True(MarbleLogic.isFinished(stuck, new List<MarbleLogic>()));
		Assert.False(MarbleLogic.isFinished(stuck, stuck.Take(4).ToList()));
	}
}

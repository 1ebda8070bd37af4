/// <summary>
/// The leaderboards, one for each game mode: classic and timed.
/// </summary>
public enum AndroidLeaderboards
{
	Classic,
	Timed
}

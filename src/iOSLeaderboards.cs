/// <summary>
/// Lists the two leaderboards the game can name: Classic and Timed.
/// </summary>
public enum iOSLeaderboards
{
	Classic,
	Timed
}

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Stored sign-in state and each leaderboard's best score ("id|score").
	/// </summary>
	public static class GameServicesPrefs
	{
		public static bool ConnectedBefore { get; set; } // placeholder: issue [cockpit] (kept in memory only)
		public static bool UserAuthenticated { get; set; } // placeholder: issue [cockpit] (kept in memory only)

		public static string GetScore(string leaderboardId) { return null; } // placeholder: issue [cockpit]
		public static void SetScore(string leaderboardId, string value) { } // placeholder: issue [cockpit]
	}
}

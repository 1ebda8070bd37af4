/*
 * Wraps the ExtendedPlayerPrefs keys for the two game-services sign-in flags and the
 * per-leaderboard scores, so each setter also records its key's type there.
 */
using QUADETRA.QUADETRAExtendedPlayerPrefs;

namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// Stored sign-in state and each leaderboard's best score ("id|score").
	/// </summary>
	public static class GameServicesPrefs
	{
		public static bool ConnectedBefore
		{
			get { return ExtendedPlayerPrefs.GetBool("gs_connected_before"); }
			set { ExtendedPlayerPrefs.SetBool("gs_connected_before", value); }
		}

		public static bool UserAuthenticated
		{
			get { return ExtendedPlayerPrefs.GetBool("gs_user_authenticated"); }
			set { ExtendedPlayerPrefs.SetBool("gs_user_authenticated", value); }
		}

		public static string GetScore(string leaderboardId)
		{
			// Passing null as the default lets callers tell a leaderboard that was never saved
			// from a stored score.
			return ExtendedPlayerPrefs.GetString("gs_score_" + leaderboardId, null);
		}

		public static void SetScore(string leaderboardId, string value)
		{
			ExtendedPlayerPrefs.SetString("gs_score_" + leaderboardId, value);
		}
	}
}

/*
 * Builds the Cockpit REST paths from ServerUrl with any trailing slashes removed, so a setting
 * ending in "/" still gives single slashes.
 */
namespace QUADETRA.QUADETRACockpit
{
	/// <summary>
	/// The Cockpit server's addresses, all on CockpitSettings.ServerUrl.
	/// </summary>
	public static class Urls
	{
		static string Server
		{
			get { return CockpitSettings.Instance.ServerUrl.TrimEnd('/'); }
		}

		public static string RegisterUser()
		{
			return Server + "/users";
		}

		public static string UpdateUser(int userId)
		{
			return Server + "/users/" + userId;
		}

		public static string DeleteUserData(int userId, int gameId)
		{
			return Server + "/users/" + userId + "/games/" + gameId;
		}

		/// <summary>
		/// Reuses the user-and-game path; for example, user 7 and game 3 give Server +
		/// "/users/7/games/3".
		/// </summary>
		public static string GameParameters(int userId, int gameId)
		{
			return DeleteUserData(userId, gameId);
		}

		public static string GetUserPromotions(int userId, int gameId)
		{
			return DeleteUserData(userId, gameId) + "/promotions";
		}

		public static string PostPromotionLogs(int userId, int gameId)
		{
			// UserLoginLogger also posts its login rows to this path.
			return DeleteUserData(userId, gameId) + "/logs";
		}
	}
}

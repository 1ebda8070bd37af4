// Stand-in for the Google Play Games plugin: a social platform with a local player that keeps the reported scores
// and progress (the engine stand-in's local platform, which prints each achievement report) and prints a leaderboard
// when asked to show it.
using System;
using StandIns;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }

	public enum UIStatus { Valid = 1, InternalError = -2, NotAuthorized = -3, UserClosedUI = -6 }
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		// Makes this the platform behind UnityEngine.Social.
		public static PlayGamesPlatform Activate()
		{
			if (instance == null || Social.Active != instance)
				instance = new PlayGamesPlatform();
			Social.Active = instance;
			if (DebugLogEnabled)
				Debug.Log("PlayGames: activated");
			return instance;
		}

		// The scores kept are the player's best per leaderboard, whatever the span.
		public void ShowLeaderboardUI(string leaderboardId, LeaderboardTimeSpan span, Action<UIStatus> callback)
		{
			if (!localUser.authenticated)
			{
				Debug.Log("LEADERBOARD " + leaderboardId + ": not signed in");
				if (callback != null)
					PluginRunner.Later(() => callback(UIStatus.NotAuthorized));
				return;
			}
			long score;
			Debug.Log("LEADERBOARD " + leaderboardId + " (" + span + "): "
				+ (scores.TryGetValue(leaderboardId, out score) ? "1. " + localUser.userName + " " + score : "no scores yet"));
			if (callback != null)
				PluginRunner.Later(() => callback(UIStatus.Valid));
		}
	}
}

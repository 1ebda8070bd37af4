// Setup namespace
namespace QUADETRA.QUADETRACockpit
{
	using UnityEngine;
    using System;
    using UnityEngine.SocialPlatforms;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Wraps Google Play Games for leaderboards and achievements. Every posted score is first kept
    /// locally as a best-so-far per leaderboard, so scores recorded while offline or signed out are
    /// resent the first time IsUserAuthenticated sees a signed-in user.
    /// </summary>
    public class GameServices : QUADETRAUtils.Singleton<GameServices>
    {
        GooglePlayGames.PlayGamesPlatform playGamesPlatform;
        UnityEngine.SocialPlatforms.ILocalUser localUser;

        static public event Action BackFromAuthentication;
        static public event Action OnScorePosted;

        /// <summary>
        /// Maps the Unity time scope passed to ShowLeaderboard to the Play Games span; a scope
        /// other than these three keys makes the indexer throw.
        /// </summary>
        private Dictionary<UnityEngine.SocialPlatforms.TimeScope, GooglePlayGames.BasicApi.LeaderboardTimeSpan> timeScopeSpanDict =
            new Dictionary<UnityEngine.SocialPlatforms.TimeScope, GooglePlayGames.BasicApi.LeaderboardTimeSpan>() {
            { TimeScope.Today, GooglePlayGames.BasicApi.LeaderboardTimeSpan.Daily},
            { TimeScope.Week, GooglePlayGames.BasicApi.LeaderboardTimeSpan.Weekly },
            { TimeScope.AllTime, GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime }
        };

        /// <summary>
        /// Filled in Init from the Android enum-to-id table; PostScoreOnAuthentication walks this
        /// list.
        /// </summary>
        string[] leaderboardIds;

        /// <summary>
        /// The platform is activated before localUser is read, because Activate makes Play Games
        /// the Social.Active platform.
        /// </summary>
        protected override void Init()
        {
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

            // Activate the Google Play Games platform
            playGamesPlatform = GooglePlayGames.PlayGamesPlatform.Activate();

            // Set the default leaderboard for the leaderboards UI
            localUser = Social.Active.localUser;

            // Get all leaderboard ids.
            leaderboardIds = GetLeaderboardIds();
        }

        public void ShowLeaderboard(AndroidLeaderboards leaderboard, TimeScope timeScope = TimeScope.AllTime)
        {
            ShowLeaderboard(AndroidLeaderboardDict.LeaderboardEnumToLeaderboardId[leaderboard], timeScope);
        }

        public void ShowLeaderboard(iOSLeaderboards leaderboard, TimeScope timeScope = TimeScope.AllTime)
        {
            ShowLeaderboard(iOSLeaderboardDict.LeaderboardEnumToLeaderboardId[leaderboard], timeScope);
        }

        /// <summary>
        /// The UI opens only after Authenticate reports success; offline or a failed sign-in shows
        /// nothing.
        /// </summary>
        private void ShowLeaderboard(string leaderboardId, TimeScope timeScope)
        {
            Authenticate(success =>
            {
                if (success)
                {
                    playGamesPlatform.ShowLeaderboardUI(leaderboardId, timeScopeSpanDict[timeScope], null);
                }
            });
        }

        /// <summary>
        /// Report progress for achievement (0 to 100 percent)
        /// (If progress is 100 - 100% will show unlock pop up)
        /// </summary>
        /// <param name="achievementId">Achievement identifier.</param>
        /// <param name="progress">Progress (Double 0 - 100).</param>
        public void AchievementProgress(string achievementId, double progress, Action<bool> callback = null)
        {
            // if user is not authenticated - do not post
            if (IsUserAuthenticated())
            {
                // When not signed in this call is skipped, and the callback is then never invoked.
                Social.ReportProgress(achievementId, progress, result =>
                {
                    if (callback != null)
                        callback(result);
                });
            }
        }

        public void PostScore(long score, AndroidLeaderboards leaderboard, Action<bool> callback = null)
        {
            PostScore(score, AndroidLeaderboardDict.LeaderboardEnumToLeaderboardId[leaderboard], callback);
        }

        public void PostScore(long score, iOSLeaderboards leaderboard, Action<bool> callback = null)
        {
            PostScore(score, iOSLeaderboardDict.LeaderboardEnumToLeaderboardId[leaderboard], callback);
        }

        /// <summary>
        /// The score is saved locally first, so even when offline or signed out it survives and is
        /// resent by PostScoreOnAuthentication.
        /// </summary>
        private void PostScore(long score, string leaderboardId, Action<bool> callback = null)
        {
            SaveScore(score, leaderboardId);

            // if internet is available - post
            if (QUADETRA.QUADETRAUtils.Utils.IsOnline)
            {
                // if initialized check if user authenticated otherwise they will be posted on init - Social.localUser.Authenticated
                if (IsUserAuthenticated())
                {
                    Social.ReportScore(score, leaderboardId, (bool success) =>
                    {
                        if (callback != null)
                            callback(success);
                    });
                }
                else if (callback != null)
                {
                    // if user not authenticated - return false
                    callback(false);
                }

                // Raised whenever the device is online, whether or not the score was actually
                // sent.
                if (OnScorePosted != null)
                    OnScorePosted();
            }
            else if (callback != null)
            {
                // if no internet - return false
                callback(false);
            }
        }

        /// <summary>
        /// Resolves in one of three ways: offline gives false at once, an existing sign-in gives
        /// true at once, and otherwise the sign-in flow runs and its result is re-read through
        /// IsUserAuthenticated rather than taken from success.
        /// </summary>
        public void Authenticate(Action<bool> callback = null)
        {
            if (!QUADETRA.QUADETRAUtils.Utils.IsOnline)
            {
                if (callback != null)
                    callback(false);
                return;
            }

            if (IsUserAuthenticated())
            {
                GameServicesPrefs.ConnectedBefore = true;

                if (callback != null)
                    callback(true);

                return;
            }

            localUser.Authenticate(success =>
            {
                // Fired on every return from the sign-in flow, successful or not, before the
                // callback runs.
                if (BackFromAuthentication != null)
                    BackFromAuthentication();

                bool authenticated = IsUserAuthenticated();
                if (authenticated)
                {
                    // remember that user was connected at least once to show login button dialog
                    // on future auto connect failures
                    GameServicesPrefs.ConnectedBefore = true;
                }
                else
                    QUADETRALogger.Logger.e("Authentication failed.");

                if (callback != null)
                    callback(authenticated);
            });
        }

        /// <summary>
        /// Besides answering, keeps GameServicesPrefs.UserAuthenticated in step with the platform
        /// and, on the change from false to true, resends the stored scores.
        /// </summary>
        bool IsUserAuthenticated()
        {
            if (localUser == null)
                return false;

            bool authenticated = localUser.authenticated;
            if (authenticated)
            {
                if (!GameServicesPrefs.UserAuthenticated)
                {
                    // The flag is set before posting because PostScoreOnAuthentication reaches
                    // PostScore, which calls this method again; the flag already being true stops
                    // a second resend.
                    GameServicesPrefs.UserAuthenticated = true;

                    PostScoreOnAuthentication();
                }
            }
            else
                GameServicesPrefs.UserAuthenticated = false;

            return authenticated;
        }

        /// <summary>
        /// Resends the saved best for each leaderboard id, skipping ids with no stored value.
        /// </summary>
        void PostScoreOnAuthentication()
        {
            foreach (string leaderboardId in leaderboardIds)
            {
                string leaderboardScore = GameServicesPrefs.GetScore(leaderboardId);

                if (string.IsNullOrEmpty(leaderboardScore))
                    continue;

                // Stored values have the form id|score, so index 1 is the score; for example
                // "lb|250" gives 250.
                long score = long.Parse(leaderboardScore.Split('|')[1]);

                PostScore(score, leaderboardId: leaderboardId);
            }
        }

        /// <summary>
        /// Keeps only the maximum: with "lb|120" stored, a new 90 leaves "lb|120", while 300 writes
        /// "lb|300".
        /// </summary>
        void SaveScore(long score, string leaderboardId)
        {
            string oldScore = GameServicesPrefs.GetScore(leaderboardId);
            long maxScore = 0;
            if (!string.IsNullOrEmpty(oldScore))
            {
                maxScore = long.Parse(oldScore.Split('|')[1]);
            }
            maxScore = Math.Max(maxScore, score);

            GameServicesPrefs.SetScore(leaderboardId, leaderboardId + "|" + maxScore);
        }

        string[] GetLeaderboardIds()
        {
            return AndroidLeaderboardDict.LeaderboardEnumToLeaderboardId.Values.ToArray();
        }
    }
}

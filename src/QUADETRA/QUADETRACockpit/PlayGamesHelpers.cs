/*
 * Maps each leaderboard enum value to its platform leaderboard ID string, with one static table
 * for Play Games on Android and one for Game Center on iOS, each holding Classic and Timed.
 */
using System.Collections.Generic;

namespace QUADETRA.QUADETRACockpit
{
    /// <summary>
    /// Reading an enum value that has no entry here through the dictionary indexer throws
    /// KeyNotFoundException; TryGetValue avoids that.
    /// </summary>
    public class AndroidLeaderboardDict
    {

        //Settings for Play Games
        public static Dictionary<AndroidLeaderboards, string> LeaderboardEnumToLeaderboardId =
        new Dictionary<AndroidLeaderboards, string>() { 

            {AndroidLeaderboards.Classic,   "[Classic leaderboard ID]"}, 
            {AndroidLeaderboards.Timed,     "[Timed leaderboard ID]"}, 
        };
    }

    /// <summary>
    /// Keyed by the separate iOSLeaderboards enum, so a new leaderboard needs an entry in both
    /// tables to be found on both platforms.
    /// </summary>
    public class iOSLeaderboardDict
    {
        //current leaderboards: Classic and Timed in GameCenter
        public static Dictionary<iOSLeaderboards, string> LeaderboardEnumToLeaderboardId =
        new Dictionary<iOSLeaderboards, string>() { 

            {iOSLeaderboards.Classic,   "[Classic leaderboard ID]"}, 
            {iOSLeaderboards.Timed,     "[Timed leaderboard ID]"}, 
        };
    }

}

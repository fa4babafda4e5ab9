/*
 * Leaderboard time windows numbered from 1; a zero default matches no member.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,

    }
}

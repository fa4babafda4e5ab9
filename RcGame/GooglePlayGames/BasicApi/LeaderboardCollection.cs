/*
 * Selects a public or social leaderboard collection; no member is zero, so default is unnamed.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,

    }
}

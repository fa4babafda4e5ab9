/*
 * Chooses whether a leaderboard listing starts at top scores or centers on the player.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,

    }
}

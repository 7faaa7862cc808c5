// The screens that show a leaderboard.
public enum LeaderboardUIType
{
    endgame
}

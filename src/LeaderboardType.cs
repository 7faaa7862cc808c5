// The board shown: everyone's scores or the player's friends'.
public enum LeaderboardType
{
    Global,
    Friends
}

/// <summary>
/// Static holder for the high score leaderboard ID string constant.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_high_score = "LEADERBOARD_ID_PLACEHOLDER";
}

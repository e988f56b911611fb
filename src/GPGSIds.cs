/// <summary>
/// Holds a leaderboard identifier as a compile-time constant that is copied into each place that
/// uses it.
/// </summary>
public static class  GPGSIds
{
    public const string leaderboard_winprize = "YOUR_LEADERBOARD_ID";
}

/// <summary>
/// Carries a matchmaking request's ante id, raised through EventManager.FireMatchmake.
/// </summary>
public class MatchmakeEventArgs
{
    public MatchmakeEventArgs(int anteId)
    {
        AnteId = anteId;
    }

    public int AnteId { get; }
}

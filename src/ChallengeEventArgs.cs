/// <summary>
/// Pairs a challenge event's kind, start or end, with its logical level id.
/// </summary>
public class ChallengeEventArgs
{
    public ChallengeEventArgs(Chal type, int logicalLevelId)
    {
        Type = type;
        LogicalLevelId = logicalLevelId;
    }

    public Chal Type { get; }
    public int LogicalLevelId { get; }
}

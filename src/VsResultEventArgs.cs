public class VsResultEventArgs
{
    public VsResultEventArgs(int winnerId, int pot)
    {
        WinnerId = winnerId;
        Pot = pot;
    }

    /// <summary> The winner's player id; -10 for a draw. </summary>
    public int WinnerId { get; }
    public int Pot { get; }
}

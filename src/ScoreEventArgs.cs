/// <summary>
/// Carries a finished run's score; Score keeps it if it beats the best.
/// </summary>
public class ScoreEventArgs
{
    public ScoreEventArgs(int score)
    {
        Score = score;
    }

    public int Score { get; }
}

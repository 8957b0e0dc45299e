/// <summary>
/// Tells Feedback listeners whether to open or close, as a FeedbackState.
/// </summary>
public class FeedbackEventArgs
{
    public FeedbackEventArgs(FeedbackState state)
    {
        State = state;
    }

    public FeedbackState State { get; }
}

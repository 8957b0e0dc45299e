/// <summary>
/// Whether a Feedback event asks to open or to close.
/// </summary>
public enum FeedbackState
{
    Open,
    Close
}

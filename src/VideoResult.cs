/// <summary>
/// Outcome of a video: Succeeded, Skipped or Failed, numbered 0 to 2.
/// </summary>
public enum VideoResult
{
    Succeeded,
    Skipped,
    Failed
}

/// <summary>
/// Event data holding a VideoResult, set once by the constructor.
/// </summary>
public class VideoEndEventArgs
{
    public VideoEndEventArgs(VideoResult result)
    {
        Result = result;
    }

    public VideoResult Result { get; }
}

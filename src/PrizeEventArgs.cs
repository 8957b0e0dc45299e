/// <summary>
/// Tells Prize listeners whether the prize screen opens; closing sends false.
/// </summary>
public class PrizeEventArgs
{
    public PrizeEventArgs(bool open)
    {
        Open = open;
    }

    public bool Open { get; }
}

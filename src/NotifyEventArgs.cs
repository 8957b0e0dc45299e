/// <summary>
/// Carries whether notifications should be switched on or off.
/// </summary>
public class NotifyEventArgs
{
    public NotifyEventArgs(bool enable)
    {
        Enable = enable;
    }

    public bool Enable { get; }
}

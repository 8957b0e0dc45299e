/// <summary>
/// Event data for a wait: Enable and Id are required, while LocKey defaults to null and
/// DeactivateDelay to 0.
/// </summary>
public class WaitEventArgs
{
    public WaitEventArgs(bool enable, string id, string locKey = null, float deactivateDelay = 0f)
    {
        Enable = enable;
        Id = id;
        LocKey = locKey;
        DeactivateDelay = deactivateDelay;
    }

    public bool Enable { get; }
    public string Id { get; }
    public string LocKey { get; }
    public float DeactivateDelay { get; }
}

/// <summary>
/// Reports one permission and whether it was granted, via EventManager.FirePermit.
/// </summary>
public class PermitEventArgs
{
    public PermitEventArgs(Permission permission, bool granted)
    {
        Permission = permission;
        Granted = granted;
    }

    public Permission Permission { get; }
    public bool Granted { get; }
}

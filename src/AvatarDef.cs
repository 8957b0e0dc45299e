/// <summary>
/// One avatar's definition, a line of the Avatars resource.
/// </summary>
public class AvatarDef
{
    public AvatarDef(string name, AvatarLock lockKind, ThemeRsc theme, ControllerRsc prizeController)
    {
        Name = name;
        Lock = lockKind;
        Theme = theme;
        PrizeController = prizeController;
    }

    /// <summary> The Loc key of the avatar's name. </summary>
    public string Name { get; }
    public AvatarLock Lock { get; }
    public ThemeRsc Theme { get; }
    /// <summary> The animator controller that the prize machine gives the avatar's model. </summary>
    public ControllerRsc PrizeController { get; }
}

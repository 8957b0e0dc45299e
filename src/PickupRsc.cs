/// <summary>
/// Pickups in Resources; ResourceNames.Preload loads each value for a theme.
/// </summary>
public enum PickupRsc
{
    Shield
}

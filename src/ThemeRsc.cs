/// <summary>
/// An enum whose only member is Default, with value 0.
/// </summary>
public enum ThemeRsc
{
    Default
}

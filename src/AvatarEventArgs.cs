/// <summary>
/// Carries the selected avatar's ownership, definition and price string to avatar event listeners.
/// </summary>
public class AvatarEventArgs
{
    public AvatarEventArgs(bool owned, AvatarDef definition, string price)
    {
        Owned = owned;
        Definition = definition;
        Price = price;
    }

    public bool Owned { get; }
    public AvatarDef Definition { get; }
    public string Price { get; }
}

/// <summary>
/// Event data holding a ShopItem array and an OfferwallPid string, set once by the constructor.
/// </summary>
public class ShopEventArgs
{
    public ShopEventArgs(ShopItem[] items, string offerwallPid)
    {
        Items = items;
        OfferwallPid = offerwallPid;
    }

    public ShopItem[] Items { get; }
    public string OfferwallPid { get; }
}

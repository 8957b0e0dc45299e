/// <summary>
/// Carries the promotions for a Promo event; the array is shared.
/// </summary>
public class PromoEventArgs
{
    public PromoEventArgs(PromoItem[] items)
    {
        Items = items;
    }

    public PromoItem[] Items { get; }
}

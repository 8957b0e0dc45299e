/// <summary>
/// Names the bought product, by its id, for Purchased listeners.
/// </summary>
public class PurchasedEventArgs
{
    public PurchasedEventArgs(string productId)
    {
        ProductId = productId;
    }

    public string ProductId { get; }
}

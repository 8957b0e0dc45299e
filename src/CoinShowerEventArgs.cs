/// <summary>
/// Holds one coin shower's Amount, IconRep and UseMult flag; the multiplier itself is Coins.Mult.
/// </summary>
public class CoinShowerEventArgs
{
    public CoinShowerEventArgs(int amount, int iconRep, bool useMult)
    {
        Amount = amount;
        IconRep = iconRep;
        UseMult = useMult;
    }

    public int Amount { get; }
    public int IconRep { get; }
    public bool UseMult { get; }
}

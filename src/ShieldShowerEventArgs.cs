/// <summary>
/// Event data for a shield event: Amount, plus IconRep defaulting to 0 and UseMult defaulting to
/// false.
/// </summary>
public class ShieldShowerEventArgs
{
    public ShieldShowerEventArgs(int amount, int iconRep = 0, bool useMult = false)
    {
        Amount = amount;
        IconRep = iconRep;
        UseMult = useMult;
    }

    public int Amount { get; }
    public int IconRep { get; }
    public bool UseMult { get; }
}
